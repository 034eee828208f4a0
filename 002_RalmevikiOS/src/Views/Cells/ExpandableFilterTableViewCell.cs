/*
 * Shows a filter title with an option list that expands and collapses. Setup attaches a simple
 * table source to the inner option table. ApplyBindings feeds that source the view model's items
 * and selection command. The IsExpanded value drives the Expanded setter, which swaps the chevron,
 * shows or hides the inner table and sets its height constraint.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(ExpandableFilterTableViewCell))]
    public class ExpandableFilterTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Created in Setup and bound in ApplyBindings, so Setup has to have run first or the
        /// bindings would target null.
        /// </summary>
        private MvxSimpleTableViewSource _optionSource;

        public bool Expanded 
        { 
            set
            {
                if(value)
                {
                    Chevron.Image = UIImage.FromBundle("forwardChevronS");
                    OptionTable.Hidden = false;
                    // The height copies the table's current content height: if the inner table has
                    // laid out 3 rows of 44 points, the constraint becomes 132. The constraint is
                    // only written here, so the height follows new content only when Expanded is
                    // set again.
                    HeightConstraint.Constant = OptionTable.ContentSize.Height;
                }
                else 
                {
                    Chevron.Image = UIImage.FromBundle("downChevronS");
                    OptionTable.Hidden = true;
                    HeightConstraint.Constant = 0;
                }
            }
        }

        static ExpandableFilterTableViewCell()
        { 
        }

        protected override void Setup()
        {
            // Each option is a selection row.
            _optionSource = new MvxSimpleTableViewSource(OptionTable, nameof(SelectionTableViewCell));
            OptionTable.Source = _optionSource;
		}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ExpandableFilterTableViewCell, ExpandableFilterCellViewModel>();
            set.Bind(Title).To(vm => vm.Title);
            set.Bind(_optionSource).For(v => v.ItemsSource).To(vm => vm.ListItems);
            set.Bind(_optionSource).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            // Expanded has no getter, so this binding can only push IsExpanded into the cell.
            set.Bind(this).For(nameof(Expanded)).To(vm => vm.IsExpanded);


            set.Apply();
        }

        [Outlet]
        UIImageView Chevron { get; set; }

        [Outlet]
        NSLayoutConstraint HeightConstraint { get; set; }

        [Outlet]
        UITableView OptionTable { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (Chevron != null)
            {
                Chevron.Dispose();
                Chevron = null;
            }

            if (HeightConstraint != null)
            {
                HeightConstraint.Dispose();
                HeightConstraint = null;
            }

            if (OptionTable != null)
            {
                OptionTable.Dispose();
                OptionTable = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}

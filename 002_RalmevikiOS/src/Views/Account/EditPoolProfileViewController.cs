using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Table screen for editing the pool profile, with Cancel and Save buttons in the table footer
    /// and rows the view model can reload.
    /// </summary>
    public class EditPoolProfileViewController : BaseListViewController<EditPoolProfileViewModel>
    {
        IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
        protected readonly UIBarButtonItem _rightButton;
        public RoundedCornerButton CancelButton;
        public RoundedCornerButton SavelButton;
        /// <summary>
        /// Setting a new interaction unsubscribes the old one first, so a rebind never reloads rows
        /// twice. A null value is not accepted here.
        /// </summary>
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            set
            {
                if (_expandCellAnimation != null)
                    _expandCellAnimation.Requested -= ExpandCell;

                _expandCellAnimation = value;
                _expandCellAnimation.Requested += ExpandCell;
            }
        }

        public EditPoolProfileViewController()
        {
            
        }

        /// <summary>
        /// No mapping of its own: every row is laid out by the cell named after its view model.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The form's rows (entries, the volume entry with its calculator, drop-downs) are
                // entry cell view models of several kinds: each is shown by the cell named after
                // its own view model (see PolymorphicTableViewSource), which a mapping of the
                // entry base type would hide.
                yield break;
            }
        }

        /// <summary>
        /// The default left bar button is removed and the header and text cell types are registered
        /// before the table is styled.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();

            NavigationItem.LeftBarButtonItem = null;
            TableView.SeparatorColor = UIColor.Clear;
            UINib nibCell = UINib.FromName(nameof(EditFormHeaderTableViewCell), NSBundle.MainBundle);
            TableView.RegisterNibForCellReuse(nibCell, nameof(EditFormHeaderTableViewCell));
            TableView.RegisterClassForCellReuse(typeof(EntryTableViewCell), nameof(EntryTableViewCell));

            // The leading spaces in the title are part of the displayed text.
            NavigationItem.Title = "  Edit my pool profile";

            TableView.Layer.CornerRadius = 15;
            TableView.BackgroundColor = UIColor.FromWhiteAlpha(1f, 0.2f);
            TableView.EstimatedRowHeight = 50;
            // Automatic row height uses the estimate of 50 only until each row is measured.
            TableView.RowHeight = UITableView.AutomaticDimension;


            // Both buttons get a width of 168 with 20 points between them, so the footer needs 356
            // points across.
            var stackView = new UIStackView();
            stackView.Axis = UILayoutConstraintAxis.Horizontal;
            stackView.Distribution = UIStackViewDistribution.FillProportionally;
            stackView.Spacing = 20;

            CancelButton = new RoundedCornerButton();
            CancelButton.SetWidth(168);

            SavelButton = new RoundedCornerButton();
            SavelButton.SetWidth(168);

            stackView.AddArrangedSubview(CancelButton);
            stackView.AddArrangedSubview(SavelButton);

            var footerSize = stackView.SystemLayoutSizeFittingSize(UIView.UILayoutFittingCompressedSize);
            stackView.Frame = new CGRect(0, 0, footerSize.Width, footerSize.Height);
            this.TableView.TableFooterView = stackView;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            if (_expandCellAnimation != null)
            {
                _expandCellAnimation.Requested -= ExpandCell;
                _expandCellAnimation.Requested += ExpandCell;
            }
        }

        /// <summary>
        /// Unsubscribing here stops expand requests from reloading rows while the screen is hidden.
        /// The subscription comes back in ViewWillAppear or when the binding sets the property again.
        /// </summary>
        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);

            if (_expandCellAnimation != null)
                _expandCellAnimation.Requested -= ExpandCell;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<EditPoolProfileViewController, EditPoolProfileViewModel>();

            // The rows (ListItems) are bound by the base list screen.
            set.Bind(CancelButton).For("Title").To(vm => vm.CancelButtonText);
            set.Bind(SavelButton).For("Title").To(vm => vm.SaveButtonText);
            // Binding this property is what subscribes ExpandCell to the view model's requests.
            set.Bind(this).For(nameof(ExpandCellAnimation)).To(vm => vm.ExpandCellAnimationEvent);
            set.Bind(CancelButton).To(vm => vm.BackButton);
            set.Bind(SavelButton).To(vm => vm.SaveButton);
            

            set.Apply();
        }

        /// <summary>
        /// Reloads only the requested row, inside an update block, so its new height is applied
        /// with a fade.
        /// </summary>
        private void ExpandCell(object sender, MvxValueEventArgs<ExpandCellArgs> vargs) 
        {
           

            TableView.BeginUpdates();

            TableView.ReloadRows(new NSIndexPath[] { NSIndexPath.FromRowSection(vargs.Value.Index, 0) }, UITableViewRowAnimation.Fade);
            TableView.EndUpdates();
        }

        public override void ViewWillLayoutSubviews()
        {
            base.ViewWillLayoutSubviews();

        }
    }
}

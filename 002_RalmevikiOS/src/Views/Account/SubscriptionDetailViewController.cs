/*
 * Shows a subscription's details modally inside a navigation controller, using a table outlet from
 * the layout as the base list's table. The table's source is bound to the view model's list items.
 * Once the view model's expand interaction is bound, each request reloads the requested row with a
 * fade.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Enums;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.Account
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    [Register("SubscriptionDetailViewController")]
    public class SubscriptionDetailViewController : BaseListViewController<SubscriptionDetailViewModel>
    {

        IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
        #region Outlets

        [Outlet]
        private UITableView DetailTableView { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (DetailTableView != null)
            {
                DetailTableView.Dispose();
                DetailTableView = null;
            }
        }

        #endregion
        /// <summary>
        /// A new interaction replaces the old one only after the old one is unsubscribed, so a
        /// single request never reloads the row twice. The value must be non-null, because it is
        /// subscribed right away.
        /// </summary>
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            get => _expandCellAnimation;
            set
            {
                if (_expandCellAnimation != null)
                    _expandCellAnimation.Requested -= ExpandCell;

                _expandCellAnimation = value;
                _expandCellAnimation.Requested += ExpandCell;
            }
        }
      
        /// <summary>
        /// The base list controller's table is this outlet, so every TableView use in this class
        /// and in the base reaches the layout's table.
        /// </summary>
        public override UITableView TableView => DetailTableView;

        /// <summary>
        /// The one row the view model lists: the subscription's details.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<SubscriptionDetailCellViewModel>(nameof(SubscriptionDetailCellViewModel), UINib.FromName(nameof(SubscriptionDetailTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The RGBA bytes 255, 255, 255, 76 give white at about 30 percent opacity (76 of 255)
            // for the separators.
            TableView.SeparatorColor = UIColor.FromRGBA(255, 255, 255, 76);

            DetailTableView.RemoveItemTouchEffects<SubscriptionDetailCellViewModel>();


            // Builds a 16-point-tall header as wide as the view. A clear container holds a strip
            // of the same size, centred in it, in white at 20 percent opacity (51 of 255).
            var shadowView = new UIView(new CoreGraphics.CGRect(0, 0, View.Frame.Width, 16));
            shadowView.BackgroundColor = null;
          
            var view = new UIView(new CoreGraphics.CGRect(0, 0, shadowView.Frame.Width, 16));
            view.Center = shadowView.Center;
            view.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 51);
            
            shadowView.AddSubview(view);

            DetailTableView.TableHeaderView = shadowView;

   
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<SubscriptionDetailViewController, SubscriptionDetailViewModel>();

            // The cast needs the table's source to be an MvxTableViewSource when the bindings
            // apply; after that the rows follow ListItems.
            set.Bind((MvxTableViewSource)DetailTableView.Source).For(x => x.ItemsSource).To(x => x.ListItems);

            set.Bind(this).For(v => v.ExpandCellAnimation).To(vm => vm.ExpandCellAnimation);

            set.Apply();
        }

        private void ExpandCell(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            DetailTableView.BeginUpdates();
            // Reloads only the row at the requested index in section 0, so the index must be a
            // valid row of that section.
            DetailTableView.ReloadRows(new NSIndexPath[] { NSIndexPath.FromRowSection(vargs.Value.Index, 0) }, UITableViewRowAnimation.Fade);
            DetailTableView.EndUpdates();
        }
    }
}

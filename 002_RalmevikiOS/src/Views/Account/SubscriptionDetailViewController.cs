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

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Modal subscription detail shown in a navigation controller, with its table from the designer
    /// file.
    /// </summary>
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
        /// Setting a new interaction unsubscribes the old one first. It is never unsubscribed when
        /// the view disappears, and a null value is not accepted.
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
      
        /// <summary>
        /// The base class works on the designer table instead of creating its own.
        /// </summary>
        public override UITableView TableView => DetailTableView;

        /// <summary>
        /// Several keys share PropertyViewModel, so the key alone decides which nib a row uses.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyCell, UINib.FromName(nameof(PropertyTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyStartDateCell, UINib.FromName(nameof(PropertyStartDateTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyEndDateCell, UINib.FromName(nameof(PropertyEndDateTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyMonthCarryoverCell, UINib.FromName(nameof(PropertyMonthCarryoverTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<StaticOptionPickerViewModel>(CoreConstants.CellKeys.StaticOptionPickerCell, UINib.FromName(nameof(StaticOptionPickerTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<StaticDataDisplayViewModel>(CoreConstants.CellKeys.StaticDataDisplayMessage, UINib.FromName(nameof(StaticDataDisplayTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<StaticDataDisplayViewModel>(CoreConstants.CellKeys.StaticDataDisplayWithDetailLabel, UINib.FromName(nameof(StaticDataDisplayWithDetailTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyDribbleCarryoverCell, UINib.FromName(nameof(PropertyDribbleCarryoverTableViewCell), NSBundle.MainBundle));

                yield return new CellMapping<PropertyViewModel>(CoreConstants.CellKeys.PropertyAutoRenewalCell, UINib.FromName(nameof(PropertyAutoRenewalTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // White at alpha 76/255, about 30%.
            TableView.SeparatorColor = UIColor.FromRGBA(255, 255, 255, 76);

            DetailTableView.RemoveItemTouchEffects<StaticDataDisplayViewModel>();


            // A header 16 points high spans the view's width. It holds an inner bar of the same
            // size, white at alpha 51/255, about 20%.
            var shadowView = new UIView(new CoreGraphics.CGRect(0, 0, View.Frame.Width, 16));
            shadowView.BackgroundColor = null;
          
            var view = new UIView(new CoreGraphics.CGRect(0, 0, shadowView.Frame.Width, 16));
            // Centering works only because the inner view is the same size as its container.
            view.Center = shadowView.Center;
            view.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 51);
            
            shadowView.AddSubview(view);

            DetailTableView.TableHeaderView = shadowView;

   
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<SubscriptionDetailViewController, SubscriptionDetailViewModel>();

            set.Bind(DetailTableView).For(x => x.ItemsSource).To(x => x.ViewCells);

            set.Bind(this).For(v => v.ExpandCellAnimation).To(vm => vm.ExpandCellAnimationEvent);

            set.Apply();
        }

        /// <summary>
        /// Reloads only the requested row, inside an update block, so its height change animates.
        /// </summary>
        private void ExpandCell(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            DetailTableView.BeginUpdates();
            DetailTableView.ReloadRows(new NSIndexPath[] { vargs.Value.IndexPath }, UITableViewRowAnimation.Fade);
            DetailTableView.EndUpdates();
        }
    }
}

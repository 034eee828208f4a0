/*
 * Modal dialog that lists checkout addresses and lets the user dismiss it or run an update. The
 * base list controller drives AddressTableView through the TableView override and renders each
 * address view model in an address text cell. The dialog height follows the list in two ways: a
 * binding converts AddressListItems into the height constraint constant, and the AddressItems
 * setter writes the same constant directly, so the later write wins. ViewDidLoad registers the
 * cell type, rounds the card corners and records a page view.
 */
using MvvmCross.Binding.BindingContext;
using System.Collections.Generic;
using Ralmevik.iOS.CustomControls;
using UIKit;
using Foundation;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using CoreGraphics;
using Ralmevik.Core.Common.Constants;
using Ralmevik.Core.Common.Events;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.iOS.Common.Helpers;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Analytics;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Services.Caching;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Account.Cells;
using Ralmevik.iOS.Views.Checkout.Cells;
using Microsoft.Maui.ApplicationModel;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalDialogPresentation]
    public partial class AddressDialogViewController : BaseListViewController<CheckoutAddresListDialogViewModel>
    {
        #region Properties

        private int _addressItems;

        /// <summary>
        /// This property is write-only, and each item is given 90 points, so 3 items give a height
        /// of 270. The layout is then forced at once so the new height shows without waiting for
        /// the next layout pass.
        /// </summary>
        public int AddressItems
        {
            set
            {
                _addressItems = value;
                var height = value * 90;
                MainViewHeightConstraint.Constant = height;
                View.LayoutIfNeeded();
            }
        }
        public override	UITableView TableView => AddressTableView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                return new List<ICellMapping>
                {
                    new CellMapping<Core.ViewModels.Cells.AddressTextTableCellViewModel, Ralmevik.iOS.Views.Cells.AddressTextTableViewCell>()
                };
            }
        }
        #endregion

        #region Methods

        protected override void ApplyBindings()
        {
            using (var bindingSet = this.CreateBindingSet<AddressDialogViewController, CheckoutAddresListDialogViewModel>())
            {
                bindingSet.Bind(CloseDialogButton).For("BindTap").To(vm => vm.OnDismissCommand);
                bindingSet.Bind(DismissButton).For("BindTap").To(vm => vm.OnDismissCommand);
                bindingSet.Bind(UpdateButton).For("BindTap").To(vm => vm.UpdateCommand);
                // The converter named ItemsToCGFloatForDialog turns the address item list into the
                // CGFloat height the constraint needs.
                bindingSet.Bind(MainViewHeightConstraint).For(nameof(NSLayoutConstraint.Constant)).To(vm => vm.AddressListItems).WithConversion("ItemsToCGFloatForDialog");
                bindingSet.Apply();
            }
        }
        #endregion

        #region Base Methods

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // The reuse identifier is the cell class name, so any dequeue must use that same
            // string.
            TableView.RegisterClassForCellReuse(typeof(Ralmevik.iOS.Views.Cells.AddressTextTableViewCell), nameof(Ralmevik.iOS.Views.Cells.AddressTextTableViewCell));

            MainView.Layer.CornerRadius = 8;

            UpdateButton.TouchUpInside += (sender, e) => ViewModel.UpdateCommand.Execute(null);

            MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.IAnalyticsService>().TrackPage("OtherCheckoutAddressDialog");
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
        #endregion


    }
}

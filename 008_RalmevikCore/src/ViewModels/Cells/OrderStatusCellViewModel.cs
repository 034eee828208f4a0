/*
 * Holds the bindable state for an order-status cell: three text lines, a list of child cells,
 * visibility flags for the store actions, and a set of commands, labels and button styles. Both
 * constructors only set IsEnabled to false. The get-only commands, labels and styles therefore
 * keep their default null values. The text lines, the list and the flags come solely from the
 * public setters, each of which notifies the bound view through SetProperty.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderStatusCellViewModel : BaseCellViewModel
    {
        private ObservableCollection<BaseCellViewModel> _listItems;
        private bool _callStoreVisibility;
        private bool _getDirectionVisibility;
        private string _firstLineLabel;
        private string _secondLineLabel;
        private string _thirdLineLabel;
        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        private IMvxAsyncCommand _viewDetailsCommand;
        private IMvxAsyncCommand _callStoreCommand;
        private IMvxAsyncCommand _getDirectionCommand;
        private IMvxAsyncCommand _doCallStoreCommand;
        private IMvxAsyncCommand _doGetDirectionsCommand;
        private readonly IPlatformService _platformService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IMvxNavigationService _navigationService;       
        private readonly Store _store;

        /// <summary>
        /// Assigning a new collection raises a change for ListItems. Adding to or removing from the
        /// existing ObservableCollection notifies through the collection's own events.
        /// </summary>
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }

        public bool CallStoreVisibility
        {
            get => _callStoreVisibility;
            set => SetProperty(ref _callStoreVisibility, value);
        }

        public bool GetDirectionVisibility
        {
            get => _getDirectionVisibility;
            set => SetProperty(ref _getDirectionVisibility, value);
        }

        public string FirstLineLabel
        {
            get => _firstLineLabel;
            set => SetProperty(ref _firstLineLabel, value);
        }

        public string SecondLineLabel
        {
            get => _secondLineLabel;
            set => SetProperty(ref _secondLineLabel, value);
        }

        public string ThirdLineLabel
        {
            get => _thirdLineLabel;
            set => SetProperty(ref _thirdLineLabel, value);
        }

        /// <summary>
        /// Get-only properties can be assigned only in a constructor, and neither constructor
        /// assigns them, so each reads as null.
        /// </summary>
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand { get; }

        public IMvxAsyncCommand ViewDetailsCommand { get; }

        public IMvxAsyncCommand CallStoreCommand { get; }

        public IMvxAsyncCommand GetDirectionCommand { get; }

        public IMvxAsyncCommand DoCallStoreCommand { get; }

        public IMvxAsyncCommand DoGetDirectionsCommand { get; }

        /// <summary>
        /// Like the labels below, these styles stay at their default values because no constructor
        /// sets them.
        /// </summary>
        public ButtonStyle GetDirectionsButtonStyle { get; }

        public ButtonStyle CallStoreButtonStyle { get; }

        public string CallStoreButtonLabel { get; }

        public string GetDirectionsButtonLabel { get; }

        public string ViewDetailsLabel { get; }

        /// <summary>
        /// Fixed at false by both constructors, with no setter to change it later.
        /// </summary>
        public bool IsEnabled { get; }

        /// <summary>
        /// The backing fields for these two flags are declared further down. In C# field order has
        /// no effect on use.
        /// </summary>
        public bool StoreViewVisibility
        {
            get => _storeViewVisibility;
            set => SetProperty(ref _storeViewVisibility, value);
        }
        public bool FirstLineLabelVisibility
        {
            get => _firstLineLabelVisibility;
            set => SetProperty(ref _firstLineLabelVisibility, value);
        }
        private Order _lastOrder;
        private bool _storeViewVisibility;
        private bool _firstLineLabelVisibility;

        /// <summary>
        /// Overload without a Store. Apart from IsEnabled, none of its arguments are stored.
        /// </summary>
        public OrderStatusCellViewModel(List<Product> productList, List<ProductItem> productItemList, Order order, IPlatformService platformService, IAnalyticsService analyticsService, IMvxNavigationService navigationService, bool firstGroup)
        {
            IsEnabled = false;

        }
        /// <summary>
        /// Overload that also takes a Store and the isAnyShipToHome flag. It too sets only
        /// IsEnabled.
        /// </summary>
        public OrderStatusCellViewModel(List<Product> productList, Store store,Order order, List<ProductItem> productItems, IPlatformService platformService, IAnalyticsService analyticsService, IMvxNavigationService navigationService, bool isAnyShipToHome, bool firstGroup)

        {
            IsEnabled = false;
        }
    }
}

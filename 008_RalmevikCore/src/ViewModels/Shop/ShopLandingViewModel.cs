/*
 * Builds the shop landing screen as a single list of cell view models, assembled in ViewAppeared
 * from the preferred store, order statuses, store locations, categories and fixed sections.
 * Prepare runs first with the deep link: it clears the navigation stack and forwards to the
 * category screen when the link names a category, and ViewAppeared then skips building. Once a
 * build attempt finishes, LoadDone blocks later builds. After ViewDisappeared sets a flag, the
 * next ViewAppearing refreshes only the cached store and order statuses. Preferences flags decide
 * whether store locations, categories and new products come from local mobile storage or from the
 * Salesforce services.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Shop
{
    public partial class ShopLandingViewModel : BaseProductSearchViewModel, IMvxViewModel<ShopDeepLinkParameter>
    {
        readonly IAggregatedServices _aggregatedServices;
        /// <summary>
        /// The deep link passed to Prepare for this instance, read by ViewAppeared.
        /// </summary>
        private ShopDeepLinkParameter _deepLink;
        /// <summary>
        /// Set by ViewDisappeared and cleared by ViewAppearing after it refreshes _store and
        /// _orderProgressStatus. It is false on the first appearance, so that refresh is skipped
        /// and ViewAppeared loads the values instead.
        /// </summary>
        bool viewDisappeared;
        MvxInteraction<double> _affirmInteraction;
        public IMvxInteraction<double> AffirmInteraction => _affirmInteraction;
        /// <summary>
        /// Backing fields for the read-only command properties below; the store and help commands
        /// are handed to the cells built in ViewAppeared.
        /// </summary>
        private IMvxAsyncCommand _callNeedHelpCommand;
        private IMvxAsyncCommand<BaseCellViewModel> _goToStoreLocatorCommand;
        private IMvxAsyncCommand _selectMyStoreCommand;
        private IMvxAsyncCommand _reloadpageCommand;

        public IMvxAsyncCommand CallNeedHelpCommand => _callNeedHelpCommand;
        public IMvxAsyncCommand<BaseCellViewModel> GoToStoreLocatorCommand => _goToStoreLocatorCommand;
        public IMvxAsyncCommand SelectMyStoreCommand => _selectMyStoreCommand;
        public IMvxAsyncCommand ReloadpageCommand => _reloadpageCommand;
        private int _spacerMargin;
        /// <summary>
        /// Set by UpdateMarginToFooter; SetProperty raises change notification only when the value
        /// differs.
        /// </summary>
        public int SpacerMargin { get => _spacerMargin; set => _ = SetProperty(ref _spacerMargin, value); }
        /// <summary>
        /// Guards ViewAppeared: once a build attempt ends, the finally block sets this, and later
        /// appearances skip rebuilding, even if the build threw.
        /// </summary>
        private bool _loadDone = false;
        public bool LoadDone
        {
            get => _loadDone;
            set => SetProperty(ref _loadDone, value);
        }

        /// <summary>
        /// Preferred store read from UserService, or null when no preferred id is stored; passed to
        /// the store cell builders.
        /// </summary>
        Store _store;
        /// <summary>
        /// Order statuses used to find orders for the reminder section; always starts with
        /// OrderInProgress and ThankYou, followed by those returned by the order service.
        /// </summary>
        List<OrderStatusEnum> _orderProgressStatus;

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // Refresh only when returning to this screen; on the first appearance ViewAppeared
            // loads these values.
            if (viewDisappeared)
            {
                _store = _aggregatedServices.UserService.GetPreferedStore();
                var preferedStoreId = _aggregatedServices.UserService.GetPreferedStoreId();

                // Re-read the preferred store only when the stored id is non-blank, differs from
                // the cached store's UUID and the service validates it. Example: cached UUID "A",
                // stored id "B" that is valid, so the store is re-read; if "B" fails validation,
                // the value read above stays.
                if (!string.IsNullOrWhiteSpace(preferedStoreId)
                    && preferedStoreId != _store?.UUID
                    && await _aggregatedServices.SalesForceStoreService.ValidateStore(preferedStoreId))
                {
                    _store = _aggregatedServices.UserService.GetPreferedStore();
                }
                else if (string.IsNullOrEmpty(preferedStoreId))
                {
                    // A null or empty id clears the store; a whitespace-only id keeps the value
                    // read above.
                    _store = null;
                }

                _orderProgressStatus = (new[] { OrderStatusEnum.OrderInProgress, OrderStatusEnum.ThankYou })
                                                .Concat(await _aggregatedServices.SalesForceOrderService.GetOrderInProgressStatus())
                                                .ToList();



                viewDisappeared = false;
            }
        }

        /// <summary>
        /// Keeps the link for ViewAppeared and forwards to the category screen; none of the
        /// navigation calls here are awaited, so Prepare returns before they finish.
        /// </summary>
        public void Prepare(ShopDeepLinkParameter parameter)
        {
            _deepLink = parameter;

            _ = CoreMethods.ClearNavigationStackFluent();

            // Both branches run when a link carries both a category object and a category id,
            // which starts two navigations.
            if (parameter.GoInShopCategory != null)
            {
                _ = NavigationService.Navigate<ShopByCategoryViewModel, GoInShopCategory>(parameter.GoInShopCategory
                        , cancellationToken: cancellationTokenSource.Token);
            }
            if (!string.IsNullOrWhiteSpace(parameter.ProductCategoryId))
            {
                // CategoryName falls back to "category" when the link has none.
                _ = NavigationService.Navigate<ShopByCategoryViewModel, CategoryHubDeepLinkParameter>(new CategoryHubDeepLinkParameter(parameter.ProductCategoryId, parameter.CategoryName ?? "category")
                     , cancellationToken: cancellationTokenSource.Token);
            }
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // Queued on every appearance, including the ones that skip building, so SpacerMargin
            // is always set.
            MainThread.BeginInvokeOnMainThread(() => UpdateMarginToFooter());

            if (_loadDone)
                return;

            // Not awaited, so its alert can appear while the list is still loading.
            MessaageOnError();

            // Device validation runs on a thread-pool task and is not awaited; StartNew's outer
            // task finishes as soon as the lambda reaches its first await.
            _ = Task.Factory.StartNew(async () =>
                {
                    await DeviceValidateRetry();
                });
            // needLocation becomes true only for a deep link that names no category, and a null
            // link leaves it false. A link naming a category returns before the try block, so
            // LoadDone stays false and a later appearance builds the list.
            bool needLocation = false;
            if (_deepLink != null)
            {
                if (_deepLink.GoInShopCategory != null)
                    return;
                if (!string.IsNullOrWhiteSpace(_deepLink.ProductCategoryId))
                    return;
                else
                    needLocation = true; //fist page after drawer load. need to ask for location
            }


            try
            {
                // Setting this through the property notifies bindings that loading has started.
                LoadDone = false;

                // ValidateLocationForStores is passed as a callback to the preload step.
                await _aggregatedServices.PreLoadViewService.ShopLanding(ValidateLocationForStores);

                _store = _aggregatedServices.UserService.GetPreferedStore();

                _orderProgressStatus = (new[] { OrderStatusEnum.OrderInProgress, OrderStatusEnum.ThankYou })
                                                .Concat(await _aggregatedServices.SalesForceOrderService.GetOrderInProgressStatus())
                                                .ToList();


                var _bannerAd = await _aggregatedServices.AdvertisementService.GetLowesAdvertisementAsync();

                List<BaseCellViewModel> items = new List<BaseCellViewModel>();


                { //search
                    items.AddRange(BuildSearchBarForShopLanding());

                    // Any of these states shows an alert that is not awaited and starts
                    // StorageOnline without waiting for it.
                    if (!_internet || !_isCategoriesOpen || !_isShopOpen || _storeOffline)
                    {
                        //once load and internet issues show a message
                        _ = CoreMethods.DisplayAlert(AppStrings.InformationAlert, AppStrings.StorageStockOffline
                            , new[] { AppStrings.DialogOk });
                        _ = _storeService.StorageOnline(cancellationTokenSource.Token);
                    }

                }


                // When the archived-locations preference is true, stores come from local mobile
                // storage; otherwise they come from the Salesforce store service.
                List<Store> locations = Preferences.Get(StaticStrings.ArchivedShopStoreLocations, false) ? await _aggregatedServices.MobileStorageService.GetStoreLocations() : await _aggregatedServices.SalesForceStoreService.GetAllStores();

                { //Preffered store or store locator
                    items.AddRange(StoreLocatorBuilder.BuildPrefferedStore(_bannerAd, _vendor, _store, _delay, _selectMyStoreCommand, _goToStoreLocatorCommand, AppStrings.Shop, true, germPackUrl: AppStrings.GermPackPartnerUrl));

                    var smm = StoreLocatorBuilder.BuildShopMyStore(_store);
                    items.AddRange(smm);
                }

                // _orderProgressStatus always holds at least the two fixed statuses here, so the
                // order reminder section is added on every load that gets this far.
                if (_orderProgressStatus.Count() > 0)
                { //Check for completed order saved on mobile to disply reminder
                    items.AddRange(new List<BaseCellViewModel> {
                        new SpacerCellViewModel(backgroundColor: "#ffffff"),
                     });
                    // Orders matching the statuses become reminder cells under a collapsible
                    // header, and FirstOrderExpanded sets whether that header starts expanded.
                    var l = (new StoreLocatorBuilder())
                            .WithOrderProgressRemindercell(await _aggregatedServices.SalesForceOrderService.GetOrders(_orderProgressStatus))
                            .WithCommand(_checkOrderStatusCommand)
                            .WithStores(locations)
                            .Build();

                    items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.CheckOrderStatus, l, defaultIsExpanded: await _aggregatedServices.SalesForceOrderService.FirstOrderExpanded(OrderStatusEnum.OrderInProgress)));
                }


                { //rating and shared
                    (new StoreLocatorBuilder())
                        .WithCommand(_goToRateAndShareCommand)
                        .WithStores(locations)
                        .BuildTo(items);
                }

                {
                    //Need help?
                    items.Add(new PhoneNumberCellViewModel(AppStrings.NeedHelp, AppStrings.NeedHelpLong, AppStrings.PhoneNumberForNeedHelp, AppStrings.NeedHelpDetailLong, _callNeedHelpCommand, "NeedHelp"));
                }
                { //Shop Online and App / Home Sidebar

                    // The preferred store id comes from secure storage and is null when no user
                    // info is saved.
                    var l = BuildHomeSidebar(
                        _vendor,
                        _aggregatedServices.SecureStorageService.GetUserInfo()?.PreferedStoreId,
                        true);

                    l.Add(new ShopHomeCellViewModel
                    {
                        Title = AppStrings.TopSideBarTitle,
                        NormalizedShopAppColor = true,
                        IsShopMessage = true
                    });
                    items.Add(new SpacerCellViewModel(backgroundColor: "#ffffff"));
                    items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.ShopOnlineAndApp, l));
                }

                {
                    // Same preference switch as the store locations: archived categories come from
                    // mobile storage, otherwise from the Salesforce home service.
                    var archivedShopCategories = Preferences.Get(StaticStrings.ArchivedShopCategories, false) ? _aggregatedServices.MobileStorageService.GetAllCategories() : _aggregatedServices.SalesForceHomeService.GetAllCategories();

                    //shop by product and serach best selller
                    (new ShopHomeCellBuilder(null))
                            .WithSearch()
                            .WithProduct(archivedShopCategories)
                            .Where(x => x.ShowOnShop || !string.IsNullOrWhiteSpace(x.Title))
                            .BuildTo(items);

                    //new products
                    {
                        // Starts with no content and the callback supplies its items, with a
                        // default display number of 8; a saved preference sets whether it starts
                        // expanded.
                        items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.NewProducts, null, defaultIsExpanded: Preferences.Get(SystemSettings.HomeNewProductsTileExpanded, false)
                             , callBack: async new_items =>
                         {
                             // With the archived preference on, the mobile list is used. With it
                             // off and no internet, a toast is shown and the mobile list is used
                             // as a fallback. Otherwise the live new-products list is fetched.
                             if (Preferences.Get(StaticStrings.ArchivedNewProduct, false))
                                 new_items.CollapseShowMoreCell(await _aggregatedServices.SalesForceProductService.GetMobileNewProducts());
                             else
                             {
                                 if (!_internet)
                                 {
                                     _ = MvxNotifyTask.Create(() => _aggregatedServices.UserDialogsService.Toast(AppStrings.NoInternetConnection));
                                     new_items.CollapseShowMoreCell(await _aggregatedServices.SalesForceProductService.GetMobileNewProducts());
                                 }
                                 else
                                     new_items.CollapseShowMoreCell(await _aggregatedServices.SalesForceProductService.GetNewProducts());
                             }
                         }
                         , disablePermanentFlagEvent: true
                         , defaultDisplayNumber: 8)
                       );
                    }
                }

                { //Shop Blog
                    items.Add(new SpacerCellViewModel(backgroundColor: "#ffffff"));
                    items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.ShopBlog, new ShopHomeCellBuilder()
                        .WithShopBlog()
                        .Build()));
                }

                { //Career link
                    items.Add(new SpacerCellViewModel(backgroundColor: "#ffffff"));
                    items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.CareerLink, new ShopHomeCellBuilder(null).WithShopCareerLink().Build()));
                }

                { //Sotre updates
                    items.Add(new SpacerCellViewModel(backgroundColor: "#ffffff"));
                    items.Add(new CollapseAndExpandCollectionViewModel(AppStrings.StoreUpdates, new ShopHomeCellBuilder(null).WithShopStoreUpated().Build()));
                }

                {
                    // _spacerMargin is passed as an int when the cell is built, so later changes
                    // to SpacerMargin do not reach this cell.
                    items.Add(new SpacerCellViewModel(spacerConstraint: SpacerConstraint.Large, _spacerMargin, backgroundColor: "#ffffff"));
                }

                if (needLocation)
                {
                    // The outer task from StartNew completes once the async lambda reaches its
                    // delay, so this await does not hold up the list. About a second later,
                    // location validation is posted to the main thread.
                    await Task.Factory.StartNew(async () =>
                    {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            _ = ValidateLocationForStores(true);
                        });
                    });


                }
                // The rating check is not awaited.
                _ = RateValidation();
                // The finished list replaces Items in one assignment; if an exception is thrown
                // earlier, Items keeps its previous value.
                Items = items;
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown; the finally block still sets LoadDone, so
                // this instance does not retry the build.
                _aggregatedServices.LoggingService.Log(e);
            }
            finally
            {
                LoadDone = true;
            }
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Makes the next ViewAppearing refresh the store and order statuses.
            viewDisappeared = true;
        }

        /// <summary>
        /// Sets SpacerMargin to 56 on Android and 76 on every other platform; ViewAppeared runs it
        /// on the main thread.
        /// </summary>
        void UpdateMarginToFooter()
        {
            int margin;
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                margin = 56;
            }
            else
            {
                margin = 76;
            }
            SpacerMargin = margin;
        }


        /// <summary>
        /// When HasAlert reports an alert for _selectedOrderId, shows an alert with a single
        /// contact button; choosing it opens the store locator tab, and any other result does
        /// nothing.
        /// </summary>
        async void MessaageOnError()
        {

            if (await HasAlert(_selectedOrderId))
            {
                var emails = new[] { AppStrings.DialogContact };

                var result = await _aggregatedServices.UserDialogsService.AlertAsync(
                    AppStrings.AlertNoInternetConnection,
                    AppStrings.InformationAlert,
                    disableInternetReachOption: true,
                    emails);

                if (result == AppStrings.DialogContact)
                    await NavigationService.Navigate<StoreLocator.StoreLocatorTabViewModel>();
            }

        }


    }
}

/*
 * Builds the list shown for one treatment prescription: an optional header with the measured
 * value, a prescription cell with the main product, one cell per alternate product, and a help
 * cell that opens the store locator. Prepare stores the prescription and pool profile from the
 * navigation parameter, and Initialize reads both, so it must run after Prepare. Product links are
 * split into in-store-only placeholders and ids fetched from the shop service. The first product
 * in the combined list becomes the treatment product and the rest become alternates. Every product
 * cell adds to the cart through AddToCartAsync, which logs in a guest when there is no session.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Product = Ralmevik.DTO.Salesforce.Product;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class TreatmentPlanDetailViewModel
        : BaseListViewModel<TreatmentDetailParameter>
    {
        /// <summary>
        /// Created on the first successful add-to-cart and reused for every later one.
        /// </summary>
        readonly Lazy<AddToCartDialogViewModel> _addToCartDialogViewModelLazy;

        IMvxAsyncCommand _storeLocatorCommand;
        public IMvxAsyncCommand StoreLocatorCommand => _storeLocatorCommand ?? (_storeLocatorCommand = new MvxAsyncCommand(ShowStoreLocator));

        private Prescription _prescription;
        private PoolProfile _poolProfile;

        public TreatmentPlanDetailViewModel(IAggregatedServices services)
            : base(services)
        {
            TableBackgroundColor = Constants.Colors.LightGrayBackgroundColor;
            ViewTitle = Strings.Treatment_Details;

            _addToCartDialogViewModelLazy = new Lazy<AddToCartDialogViewModel>(CreateInfoDialogViewModel);
        }

        AddToCartDialogViewModel CreateInfoDialogViewModel()
        {
            return new AddToCartDialogViewModel(NavigationService, AnalyticsService);
        }

        public override void Prepare(TreatmentDetailParameter parameter)
        {
            _prescription = parameter.Prescription;
            _poolProfile = parameter.PoolProfile;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The constructor sets a light gray background; it switches to white once
            // initialization starts.
            TableBackgroundColor = Constants.Colors.White;

            var items = new MvxObservableCollection<BaseCellViewModel>();

            var type = _prescription.WaterTestType;

            // A header appears only for numeric test types that have an ideal range for this pool
            // profile, and only when the measured value is in the valid range.
            if (_prescription.WaterTestType.IsNumericTest() && type.ToIdealRange(_poolProfile) != null)
            {
                var model = WaterTestSummaryChemicalModel.FromTypeAndValue(_prescription.WaterTestType, _poolProfile, _prescription.WaterTestValue);
                if (model.IsValueInValidRange)
                {
                    items.Add(new TreatmentPlanDetailHeaderCellViewModel(_prescription.Header, string.Format(Strings.Treatment_Detail_Subtitle, _prescription.WaterTestType.ToTitle()), model, NavigateToInfoScreen, true)
                    {
                        BackgroundColor = Constants.Colors.White
                    });
                }
            }

            var productsIds = new List<string>();
            var alternateProducts = new List<Product>();

            Product treatmentProduct = null;

            // When Products is null, the comparison with a null count is false, so the loop body
            // never runs.
            for (int i = 0; i < _prescription.Products?.Count; i++)
            {
                var product = _prescription.Products[i];

                // The match ignores case, so "In Store Only" also counts; such links are not
                // fetchable ids and become local placeholder products.
                if (product.Link.ToLower().Contains("in store only"))
                {
                    // Placeholders go into the list before fetched products, so one wins the
                    // treatment slot: links [A fetchable, B in store only] give [B placeholder, A
                    // fetched], making B the treatment product and A an alternate.
                    alternateProducts.Add(new Product()
                    {
                        Name = product.Name,
                        CIsInStoreOnly = true
                    });
                }
                else
                {
                    productsIds.Add(product.Link);
                }
            }

            // ListItems, including any header built above, is assigned only at the end of this
            // callback.
            await GetFromApi(async () =>
            {
                var products = await ShopService.GetProductsAsync(productsIds);
                alternateProducts.AddRange(products);


                if (alternateProducts.Count() > 0)
                {
                    // When the list is empty this is skipped and the prescription cell receives a
                    // null product.
                    treatmentProduct = alternateProducts?.FirstOrDefault();

                    if (treatmentProduct.Variants?.Any() ?? false)
                    {
                        treatmentProduct = await GetFirstProductVariantOrDefault(treatmentProduct);
                    }

                    // Drops the chosen treatment product so it is not also listed as an alternate.
                    alternateProducts.RemoveAt(0);
                }

                items.Add(new TreatmentDetailCellViewModel(NavigationService, Strings.Prescription, _prescription, treatmentProduct, AddToCartAsync));

                foreach (var item in alternateProducts)
                {
                    var treatmentDetailProduct = item;

                    if (item.Variants?.Any() ?? false)
                    {
                        treatmentDetailProduct = await GetFirstProductVariantOrDefault(item);
                    }

                    items.Add(new AlternateProductCellViewModel(NavigationService, treatmentDetailProduct, AddToCartAsync));
                }

                items.Add(new NeedHelpCellViewModel(Strings.Need_Help_Subtext, StoreLocatorCommand, ButtonStyle.Primary)
                {
                    BackgroundColor = Constants.Colors.White
                });

                ListItems = items;
            });
        }

        Task<Product> GetFirstProductVariantOrDefault(Product item)
        {
            // Returns the fetched details of the first orderable variant, or the product unchanged
            // when there is no such variant id.
            var variantId = item.GetFirstOrderableVariantOrDefault();

            if (!string.IsNullOrEmpty(variantId))
            {
                return ShopService.GetProductDetailsByIdAsync(variantId);
            }

            return Task.FromResult(item);
        }

        async Task ShowStoreLocator()
        {
            // The modal is closed first so the store locator tab opens outside it.
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            await NavigationService.Navigate<StoreLocatorTabViewModel>();
        }

        Task NavigateToInfoScreen(WaterTestSummaryChemicalModel model)
        {
            return NavigationService.Navigate<WaterTestSummaryChemicalModel>(typeof(WaterTestChemicalInfoViewModel), model);
        }

        Task AddToCartAsync(Product product)
        {
            return GetFromApi(async () =>
            {
                if (!SessionProvider.HasSession)
                {
                    await AuthenticationService.LoginGuestAsync();
                }

                // Each tap adds a quantity of one.
                var basket = await BasketService.AddItemToBasketAsync(ProductItem.FromProduct(product, Decimal.One));

                TrackAddToCartEvent();
                Vibration.Vibrate(500);

                // The badge count sums item quantities truncated to int, and is zero when the
                // basket returns no item list.
                CartItemCount = basket.ProductItems?.Sum(x => (int)x.Quantity) ?? 0;

                await NavigationService.ChangePresentation(new ShowDialogPresentationHint(_addToCartDialogViewModelLazy.Value));
            },
            onApiError: async e => !await HandleAddToBasketErrorsAsync(e));
        }

        /// <summary>
        /// Shows a specific alert for unavailable items or an exceeded basket quota and returns
        /// true; any other exception returns false without an alert.
        /// </summary>
        protected async Task<bool> HandleAddToBasketErrorsAsync(Exception e)
        {
            switch (e)
            {
                case ProductItemNotAvailableException productItemNotAvailableError:
                    await UserDialogs.AlertAsync(Strings.LimitedItemQty, Strings.Oops_Server);
                    return true;
                case BasketQuotaExceededException basketQuotaExceededError:
                    await UserDialogs.AlertAsync(Strings.ItemLimitPerTransaction, Strings.Oops_Server);
                    return true;
            }
            return false;
        }
    }
}

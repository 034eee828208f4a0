/*
 * Exposes the detail screen's row cells, product content, footer state and two promotion
 * interactions under the names the iOS view binds. Row cells are found in ListItems by type, and
 * the other members are computed from _currentProduct and the loaded price and cart state. The
 * RaisePropertyChanged override keeps them current: when a source member changes, it looks up that
 * name in FollowingMembers and raises each dependent name after it.
 */
namespace Ralmevik.Core.ViewModels.Shop
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Ralmevik.Core.Tools;
    using Ralmevik.Core.ViewModels.Cells;
    using Ralmevik.DTO.Salesforce;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;

    /// <summary>
    /// What the iOS detail screen binds and maps, under the names it uses: each row member is the
    /// cell view model of that row in ListItems (null where this product has none), and the footer
    /// members follow the price and add-to-cart state loaded above.
    /// </summary>
    public partial class ProductDetailViewModel
    {
        /// <summary>
        /// The getters below return these same two instances, so a view that subscribes once keeps
        /// getting the requests raised through them.
        /// </summary>
        private readonly MvxInteraction<double> _affirmPromotionDisplay = new MvxInteraction<double>();
        private readonly MvxInteraction<double> _affirmPromotionDisplayRecentView = new MvxInteraction<double>();
        private string _affirmProductPromoCode;
        private bool _isAffirmSelected;

        /// <summary>
        /// Returns the first cell of type T in ListItems, or null when ListItems is null or holds
        /// no such cell. If two cells share a type, only the first one is returned.
        /// </summary>
        private T Row<T>() where T : BaseCellViewModel => ListItems?.OfType<T>().FirstOrDefault();

        public ProductDetailHeaderCellViewModel ProductDescriptionTitle => Row<ProductDetailHeaderCellViewModel>();

        public ProductDescriptionCellViewModel ProductDescription => Row<ProductDescriptionCellViewModel>();

        public VariationSelectionCellViewModel ProductAttributes => Row<VariationSelectionCellViewModel>();

        /// <summary>
        /// Read from the field rather than searched for in ListItems, so this follows what the
        /// field holds even when that cell is not listed.
        /// </summary>
        public QuantitySelectionCellViewModel ProductQuantity => _quantitySelectionCellViewModel;

        public FulfilmentOptionsCellViewModel ProductInventoryInfo => _fulfilmentOptionsCellViewModel;

        public NoticeCellViewModel ProductDisclaimers => Row<NoticeCellViewModel>();

        public SpecificationsCellViewModel ProductSpecification => Row<SpecificationsCellViewModel>();

        public ReviewsNavigationCellViewModel ProductReviews => Row<ReviewsNavigationCellViewModel>();

        // Product content this version shows inside the rows above rather than in rows of its own.
        public List<Image> ProductImageDescriptions => _currentProduct?.ImageGroups?.FirstOrDefault()?.Images;

        /// <summary>
        /// Flattens every image group after the first, and a group with null Images adds nothing.
        /// For groups of 3, 2 and 4 images, ProductImageDescriptions gives 3 and this gives 6. It
        /// is null when there is no product or no ImageGroups.
        /// </summary>
        public List<Image> ProductImageDescriptions2 => _currentProduct?.ImageGroups?.Skip(1).SelectMany(g => g.Images ?? new List<Image>()).ToList();

        public string ProductTextDescriptions => _currentProduct?.LongDescription;

        public List<string> ProductBullets => _currentProduct?.CHighlights;

        public string AccessoryHeaderText => Accessories?.Any() == true ? Strings.Recommendations_and_Tips : null;

        public List<Recommendation> Accessories => _currentProduct?.Recommendations;

        public List<ProductLink> ProductDownloadableLinks => _currentProduct?.ProductLinks;

        /// <summary>
        /// Takes the first warranty text that is not null or blank, checked in the order console,
        /// camera, GPS, TV. It is null when none has text.
        /// </summary>
        public string ProductWarranty => new[] { _currentProduct?.CConsoleWarranty, _currentProduct?.CDigitalCameraWarranty, _currentProduct?.CGpsWarranty, _currentProduct?.CTvWarranty }
            .FirstOrDefault(w => !string.IsNullOrWhiteSpace(w));

        public string ProductManual => _currentProduct?.CTabDetails;

        // The footer: the price while it may be shown, and the add-to-cart button's state.
        public string ActualPrice => ShowPrice ? Price : null;

        /// <summary>
        /// Shown only when PriceMax is above Price. For example, Price 19.99 with PriceMax 24.99
        /// gives "$24.99" in the current culture's F format, and equal prices give null.
        /// </summary>
        public string PreviousPrice => _currentProduct != null && _currentProduct.PriceMax > _currentProduct.Price ? $"${_currentProduct.PriceMax:F}" : null;

        /// <summary>
        /// Always the opposite of ShowAddToCart: the barcode shows exactly where the cart button
        /// does not.
        /// </summary>
        public bool BarcodeActive => !ShouldShowCartButton;

        public bool ShowAddToCart => ShouldShowCartButton;

        public string MemberLabelTitleFormatted => Strings.Free_Standard_Shipping_for_Pool_Perks_Members;

        public string ButtonTitle => AddToCartText;

        public IMvxAsyncCommand AddItemToCart => AddToCartCommand;

        // The button stays on show while the product can't be added, its title telling why; only a
        // pre-order product has none.
        public bool ItemNotOnPreOrder => _currentProduct?.Inventory?.Preorderable != true;

        public IMvxInteraction<ExpandCellArgs> ExpandAnimation => ExpandCellAnimation;

        public IMvxInteraction<double> AffirmPromotionDisplay => _affirmPromotionDisplay;

        public IMvxInteraction<double> AffirmPromotionDisplayRecentView => _affirmPromotionDisplayRecentView;

        public bool IsAffirmSelected
        {
            get => _isAffirmSelected;
            set => SetProperty(ref _isAffirmSelected, value);
        }

        public string AffirmProductPromoCode
        {
            get => _affirmProductPromoCode;
            set => SetProperty(ref _affirmProductPromoCode, value);
        }

        // The members above that follow another one are raised with it, so bound views update.
        private static readonly Dictionary<string, string[]> FollowingMembers = new Dictionary<string, string[]>
        {
            [nameof(Price)] = new[] { nameof(ActualPrice), nameof(PreviousPrice) },
            [nameof(ShowPrice)] = new[] { nameof(ActualPrice) },
            [nameof(AddToCartText)] = new[] { nameof(ButtonTitle) },
            [nameof(ListItems)] = new[]
            {
                nameof(ProductDescriptionTitle), nameof(ProductDescription), nameof(ProductAttributes), nameof(ProductQuantity),
                nameof(ProductInventoryInfo), nameof(ProductDisclaimers), nameof(ProductSpecification), nameof(ProductReviews),
                nameof(ProductImageDescriptions), nameof(ProductImageDescriptions2), nameof(ProductTextDescriptions), nameof(ProductBullets),
                nameof(AccessoryHeaderText), nameof(Accessories), nameof(ProductDownloadableLinks), nameof(ProductWarranty), nameof(ProductManual),
                nameof(ItemNotOnPreOrder)
            },
        };

        /// <summary>
        /// The base notification goes first, then each dependent in the table's order, awaited one
        /// at a time. Raising Price therefore also raises ActualPrice and PreviousPrice. Dependents
        /// are raised through base, so they do not look up dependents of their own.
        /// </summary>
        public override async Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            await base.RaisePropertyChanged(changedArgs);

            // A null name skips the lookup, and the check is needed because Dictionary.TryGetValue
            // throws on a null key.
            if (changedArgs.PropertyName != null && FollowingMembers.TryGetValue(changedArgs.PropertyName, out var following))
            {
                foreach (var member in following)
                {
                    await base.RaisePropertyChanged(new PropertyChangedEventArgs(member));
                }
            }
        }
    }
}

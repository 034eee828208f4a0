/*
 * A tile in the checkout order summary for one product. The constructor copies the product id and
 * the product's image link into both ProductImage and ImageUrl. The islastImage flag makes the
 * tile show either the product image or the see-all element, never both. A null label becomes an
 * empty string.
 */
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools.Extensions;

using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutOrderSummaryItemViewModel : BaseCellViewModel
    {
        private string _productImage;
        private string _imageUrl;
        private string _label;
        private bool _productImageVisibility;
        private bool _seeAllVisibility;

        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckoutOrderSummaryItemViewModel(Product product, bool islastImage, string label = null)
        {
            // product must be non-null, because its Id is read with no null check.
            ProductId = product.Id;
            ProductImage = product.ToImageLink();
            Label = label ?? string.Empty;
            // The two visibility flags are always opposites: the last tile has
            // ProductImageVisibility false and SeeAllVisibility true.
            ProductImageVisibility = !islastImage;
            SeeAllVisibility = islastImage;
            ImageUrl = product.ToImageLink();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The display properties are write-only and notify through SetProperty.
        /// </summary>
        public string ProductImage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _productImage, value); } }
        public string ImageUrl {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _imageUrl, value); } }
        public string Label {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _label, value); } }
        public bool ProductImageVisibility {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _productImageVisibility, value); } }
        public bool SeeAllVisibility {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _seeAllVisibility, value); } }
        public string ProductId { get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        #endregion
    }

}

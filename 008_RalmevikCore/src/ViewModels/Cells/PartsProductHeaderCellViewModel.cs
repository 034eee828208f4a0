/*
 * Builds the header of a parts product page from a Product: a trimmed name, the image URL, a
 * formatted SKU line and a large-view button whose command runs the caller's callback. The
 * constructor fills every displayed value once. Later assignments through the setters notify the
 * bound view.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PartsProductHeaderCellViewModel : BaseCellViewModel
    {
        private string _productImage;
        private string _productName;
        private string _sku;
        private string _largeViewButtonTitle;
        private readonly Func<string, Task> _viewProductCallback;
        private IMvxAsyncCommand _largeViewButtonCommand;
        private readonly Func<Task> _LargeViewImage;
        private bool _IsEnabled;
        private ProductItem _ProductItem;
        private Product _Product;
        public ButtonStyle ButtonStyle { get; }


        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        public string ProductName
        {
            get => _productName;
            set => SetProperty(ref _productName, value);
        }

        public string Sku
        {
            get => _sku;
            set => SetProperty(ref _sku, value);
        }

        public string LargeViewButtonTitle
        {
            get => _largeViewButtonTitle;
            set => SetProperty(ref _largeViewButtonTitle, value);
        }

        public IMvxAsyncCommand LargeViewButtonCommand { get; }

        public bool IsEnabled
        {
            get => _IsEnabled;
            set => SetProperty(ref _IsEnabled, value);
        }

        /// <summary>
        /// The private setters are never called in the shown code, so ProductItem and Product read
        /// as null.
        /// </summary>
        public ProductItem ProductItem
        {
            get => _ProductItem;
            private set => _ProductItem = value;
        }

        public Product Product
        {
            get => _Product;
            private set => _Product = value;
        }

        public PartsProductHeaderCellViewModel(Product product, Func<Task> showLargeView)
        {
            // product must be non-null. A null or empty name becomes "" rather than null.
            ProductName = string.IsNullOrEmpty(product.Name) ? string.Empty : product.Name.Trim();
            ProductImage = product.ImageUrl;
            // Inner spaces become hyphens after trimming. For example, " AB 12 " gives "SKU
            // #AB-12", and a missing code gives "".
            Sku = string.IsNullOrEmpty(product.ProductCode) ? string.Empty : $"SKU #{product.ProductCode.Trim().Replace(" ", "-")}";
            LargeViewButtonTitle = StringLiterals.PartsScreen.LARGE_VIEW;
            IsEnabled = true;

            LargeViewButtonCommand = new MvxAsyncCommand(async () =>
            {
                // A null callback leaves the command as a no-op.
                if (showLargeView != null)
                    await showLargeView();
            });
        }
    }
}

/*
 * Cell model for a product search bar row. It carries cart badge state (visibility, count text and
 * item count), images for the search and mic icons, and commands for the search bar, the cart icon
 * and mic search.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

public class ProductSearchViewCellViewModel : BaseCellViewModel {
    private bool _cartBadgeVisible;
    public bool CartBadgeVisible { private get; set; }

    private string _badgeCount;
    public string BadgeCount { private get; set; }

    private int _cartItemCount;
    public int CartItemCount { private get; set; }

    private string _imageSource;
    public string ImageSource { private get; set; }

    private IMvxCommand _searchBarCommand;

    private IMvxAsyncCommand _viewCartCommand;

    private IMvxAsyncCommand _micSearchCommand;

    private string _micImageSource;


    /// <summary>
    /// In MvvmCross, IMvxAsyncCommand derives from IMvxCommand, so an async command such as
    /// searchBoxCommand fits this property type.
    /// </summary>
    public IMvxCommand SearchBarCommand { get; }

    public IMvxAsyncCommand ViewCartCommand { get; }

    public IMvxAsyncCommand MicSearchCommand { get; }

    public string MicImageSource { private get; set; }

    /// <summary>
    /// The constructor takes the three commands, the search and mic images, and the starting cart
    /// item count as an int. BadgeCount, by contrast, is held as text.
    /// </summary>
    public ProductSearchViewCellViewModel(IMvxAsyncCommand searchBoxCommand, string image, string micImage, IMvxAsyncCommand viewCartIconCommand, IMvxAsyncCommand micSearchIconCommand, int cartItemCount) {
    }
}

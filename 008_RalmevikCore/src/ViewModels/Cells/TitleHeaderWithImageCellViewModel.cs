/*
 * Header cell with a title-visibility flag and a return-to-cart button. The constructor wraps the
 * given cart callback in the button's async command and derives ShowTitle from whether a non-blank
 * title was passed; the title text itself is not stored.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TitleHeaderWithImageCellViewModel : BaseCellViewModel
    {
        private bool _ShowTitle;
        public bool ShowTitle
        {
            get => _ShowTitle;
            set => SetProperty(ref _ShowTitle, value);
        }
        private bool _ReturnToCartHidden;
        public bool ReturnToCartHidden
        {
            get => _ReturnToCartHidden;
            set => SetProperty(ref _ReturnToCartHidden, value);
        }
        private readonly Func<Task> GoToCart;

        private IMvxAsyncCommand _returnToCartCommand;
        public IMvxAsyncCommand ReturnToCartCommand
        {
            get;
        }

        public string ReturnToCartTitle => "קניות";

        public TitleHeaderWithImageCellViewModel(Func<Task> goToCart, bool returnToCartVisibility = false,
            string title = "")
        {
            // Each tap runs goToCart through this command; the same delegate is also kept in
            // GoToCart.
            ReturnToCartCommand = new MvxAsyncCommand(goToCart);
            GoToCart = goToCart;
            // For example, a title of "" or "   " gives false, and "Cart" gives true.
            ShowTitle = !string.IsNullOrWhiteSpace(title);
            ReturnToCartHidden = returnToCartVisibility;
        }
    }
}

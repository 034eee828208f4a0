// What WaterTestHistoryListViewController calls.
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.WaterTesting;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    public partial class WaterTestHistoryListViewController
    {
        private WaterTestHistoryListViewModel _viewModel => ViewModel;

        /// <summary>The controller this one is shown in (its navigation controller).</summary>
        private UIViewController Parent => ParentViewController;

        /// <summary>The cart button the base controller put on the right of the bar.</summary>
        private UIBarButtonItem _cartButton => NavigationItem.RightBarButtonItem;

        /// <summary>A close (X) button on the left of the bar that closes the screen.</summary>
        private void SetupDefaultCloseBarButton()
        {
            NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIImage.FromBundle("ic_close"), UIBarButtonItemStyle.Plain,
                (sender, e) => MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close(ViewModel));
        }

        /// <summary>
        /// The base controller sets the bar's left button (logo or none) on every appearance, so
        /// the close button is put back after it.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            SetupDefaultCloseBarButton();
        }

        private MvxFluentBindingDescriptionSet<WaterTestHistoryListViewController, WaterTestHistoryListViewModel> CreateBindingSet()
            => this.CreateBindingSet<WaterTestHistoryListViewController, WaterTestHistoryListViewModel>();
    }
}

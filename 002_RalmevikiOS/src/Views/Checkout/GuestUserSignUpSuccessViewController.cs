/*
 * Shows the message dialog that follows a guest user's sign-up, presented as a modal dialog.
 * ApplyBindings connects the close button to OnClosedCommand and binds the description label's
 * text to Description and its visibility to IsSuccess, so the text appears only when IsSuccess is
 * true. The lifecycle overrides just call their base implementations.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;

using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    [Register("GuestUserSignUpSuccessViewController")]
    [MvxModalDialogPresentation]
    public class GuestUserSignUpSuccessViewController : BaseViewController<GuestUserSignupSuccessViewModel>
    {
        #region View
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<GuestUserSignUpSuccessViewController,
                 GuestUserSignupSuccessViewModel>();

            // With a command binding, MvvmCross also enables the button according to the command's
            // CanExecute.
            set.Bind(CloseDialogButton).To(viewModel => viewModel.OnClosedCommand);
            set.Bind(DescriptionLabel).To(viewModel => viewModel.Description);
            set.Bind(DescriptionLabel).For(view => view.BindVisible()).To(viewModel => viewModel.IsSuccess);

            set.Apply();
        }
        #endregion

        #region Lifecycle        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        #endregion

        #region Outlets
        [Outlet]
        UIButton CloseDialogButton { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        RoundedCornerButton UpdateButton { get; set; }

        [Outlet]
        UILabel DescriptionLabel { get; set; }
        #endregion
    }
}

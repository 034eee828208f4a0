using System;
using System.CodeDom.Compiler;

using UIKit;

using Foundation;
using MvvmCross.Binding.BindingContext;


using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Events.Messages.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Events.Args.Checkout;
using Ralmevik.Core.Events.Messages.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Modal dialog that explains the card security code; its buttons run the dialog view model's
    /// close, dismiss and update commands.
    /// </summary>
    [MvxModalDialogPresentation]
    [Register("SecureCodeInfoDialogViewController")]
    public class SecureCodeInfoDialogViewController : BaseViewController<SecureCodeInfoDialogViewModel>
    {
        [Outlet]
        UIButton CloseDialogButton { get; set; }

        [Outlet]
        RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        RoundedCornerButton UpdateButton { get; set; }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<SecureCodeInfoDialogViewController, SecureCodeInfoDialogViewModel>();
            set.Bind(CloseDialogButton).To(vm => vm.OnClosedCommand);
            set.Bind(DismissButton).To(vm => vm.OnDismissCommand);
            set.Bind(UpdateButton).To(vm => vm.UpdateCommand);
            set.Apply();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Style();
        }

        /// <summary>
        /// Outlets are only connected after the view loads, so styling must run from ViewDidLoad
        /// and not earlier.
        /// </summary>
        private void Style()
        {
            MainView.Layer.CornerRadius = 19;
            UpdateButton.BackgroundColor = UIColor.FromRGB(0, 92, 169);
            UpdateButton.SetTitleColor(UIColor.White, UIControlState.Normal);
            UpdateButton.TitleLabel.Font = UIFont.SystemFontOfSize(17);
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        /// <summary>
        /// Frees each outlet once and nulls it, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CloseDialogButton != null)
            {
                CloseDialogButton.Dispose();
                CloseDialogButton = null;
            }

            if (DismissButton != null)
            {
                DismissButton.Dispose();
                DismissButton = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (UpdateButton != null)
            {
                UpdateButton.Dispose();
                UpdateButton = null;
            }
        }
    }
}

/*
 * Modal dialog about the card security code, with two action buttons and a close button.
 * ApplyBindings wires the dismiss button to this dialog's ButtonTappedCommand and the update
 * button to the checkout view model's ButtonTappedCommand. It binds the close button to
 * OnClosedCommand and dismisses the dialog when a CloseDialogEvent is published. ViewDidLoad
 * styles the card and the update button.
 */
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
    [MvxModalDialogPresentation]
    [Register("SecureCodeInfoDialogViewController")]
    public partial class SecureCodeInfoDialogViewController : BaseViewController<SecureCodeInfoDialogViewModel>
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

            // Dismisses with animation on any CloseDialogEvent; the returned task is not awaited.
            Subscriber.Subscribe<CloseDialogEvent>(vm => DismissViewControllerAsync(true));

            DataContext.SetBinding(DismissButton, DataContext.ButtonTappedCommand);
            // The update button runs a command on the checkout view model held by this dialog's
            // view model, so CheckoutViewModel must be set before the bindings apply.
            DataContext.CheckoutViewModel.SetBinding(UpdateButton, DataContext.CheckoutViewModel.ButtonTappedCommand);

            var set = this.CreateBindingSet<SecureCodeInfoDialogViewController, SecureCodeInfoDialogViewModel>();
            set.Bind(CloseDialogButton).To(vm => vm.OnClosedCommand);
            set.Apply();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Style();
        }

        private void Style()
        {
            MainView.Layer.CornerRadius = 19;
            UpdateButton.BackgroundColor = CheckoutStyle.Color.FENRETIAMediumBlue;
            UpdateButton.TitleColor = CheckoutStyle.Color.Iron;
            UpdateButton.TitleLabel.Font = CheckoutStyle.Font.FENRETIABody;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        /// <summary>
        /// Disposes and clears each designer outlet that is still set; outlets that are already
        /// null are skipped.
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

/*
 * Shows an error popup whose buttons depend on the dialog's action type. ApplyBindings routes the
 * cancel and dismiss buttons to DismissCommand and the reload button to ReloadCommand. On every
 * layout pass, LayoutSubviews reads ErrorPopupDialogViewModel from DataContext to set the message
 * text and toggle button visibility. A touch that ends with no touch object, or on BackgroundView,
 * also runs DismissCommand. Dispose releases the outlets before the base class disposes the view.
 */
using CoreGraphics;
using Prisatix.MAUI;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.ViewModels;
using ObjCRuntime;
using System;
using UIKit;
using static Ralmevik.Core.Helpers.UIControlHelper;

namespace Ralmevik.iOS
{
    [Register("ErrorPopupDialogView")]
    public class ErrorPopupDialogView : BaseView
    {
        [Outlet]
        private UIButton CancelButton { get; set; }

        [Outlet]
        private RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        private UILabel ErrorMsgLabel { get; set; }

        [Outlet]
        private UILabel ErrorTitleLabel { get; set; }

        [Outlet]
        private RoundedCornerButton ReloadButton { get; set; }

        [Outlet]
        private UIView TopView { get; set; }

        public UIView BackgroundView { get; private set; }

        // needed override for nib/storyboard constructors
        public ErrorPopupDialogView() : base()
        {
        }
        public ErrorPopupDialogView(NativeHandle handle) : base(handle)
        {
        }

        /// <summary>
        /// Handler method when the UI View is Loaded
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            SetupDesign(ErrorTitleLabel, ErrorMsgLabel, CancelButton, ReloadButton, DismissButton);
            // This is assigned after SetupDesign, so the radius of 10 replaces any radius the
            // helper set on the dismiss button.
            DismissButton.Layer.CornerRadius = 10;
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // Skipped when DataContext is not an ErrorPopupDialogViewModel, which leaves the text
            // and button states as they were.
            if (this.DataContext is ErrorPopupDialogViewModel vm)
            {
                ErrorMsgLabel.Text = vm.ErrorMsg;
                // DismissButton is hidden and disabled first on every pass, so an action type
                // outside the cases below leaves it hidden.
                DismissButton.Hidden = true;
                DismissButton.UserInteractionEnabled = false;

                switch (vm.ActionType)
                {
                    // None and Dismiss both show and enable the dismiss button and leave the
                    // reload and cancel buttons as they are.
                    case Core.Enums.DialogueActionsEnum.None:
                        DismissButton.Hidden = false;
                        DismissButton.UserInteractionEnabled = true;
                        break;
                    case Core.Enums.DialogueActionsEnum.Dismiss:
                        DismissButton.Hidden = false;
                        DismissButton.UserInteractionEnabled = true;
                        break;
                    // Refresh unhides reload and cancel instead, and cancel still reaches
                    // DismissCommand through its binding.
                    case Core.Enums.DialogueActionsEnum.Refresh:
                        ReloadButton.Hidden = false;
                        CancelButton.Hidden = false;
                        DismissButton.Hidden = true;
                        DismissButton.UserInteractionEnabled = false;
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ErrorPopupDialogView, ErrorPopupDialogViewModel>();

            // Cancel and dismiss share DismissCommand, so both buttons trigger the same view-model
            // action.
            set.Bind(CancelButton).For(nameof(UIButton.TouchUpInside)).To(vm => vm.DismissCommand);
            set.Bind(DismissButton).For(nameof(UIButton.TouchUpInside)).To(vm => vm.DismissCommand);
			set.Bind(ReloadButton).For(nameof(UIButton.TouchUpInside)).To(vm => vm.ReloadCommand);
		
			set.Apply();
        }

        /// <summary>
        /// Executes DismissCommand directly for TouchesEnded, and does nothing when DataContext is
        /// not the popup view model.
        /// </summary>
        private void DismissDialog()
        {
            if (this.DataContext is ErrorPopupDialogViewModel vm)
                vm.DismissCommand.Execute();
        }

        protected override void Dispose(bool disposing)
        {
            // Runs before base.Dispose, so each outlet is disposed and cleared before the view
            // itself is.
            ReleaseDesignerOutlets();

            base.Dispose(disposing);
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            UITouch touch = touches.AnyObject as UITouch;

            // A missing touch object counts as a dismissing tap; otherwise the touch must have
            // landed on BackgroundView.
            if (touch == null || touch.View.Equals(BackgroundView))
            {
                DismissDialog();
            }

            // The base call runs whether or not the dialog was dismissed.
            base.TouchesEnded(touches, evt);
        }

        /// <summary>
        /// Disposes each connected outlet and clears its reference, and the null checks let it run
        /// even when some outlets were never connected.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (TopView != null)
            {
                TopView.Dispose();
                TopView = null;
            }
            if (DismissButton != null)
            {
                DismissButton.Dispose();
                DismissButton = null;
            }
            if (ErrorMsgLabel != null)
            {
                ErrorMsgLabel.Dispose();
                ErrorMsgLabel = null;
            }
            if (ErrorTitleLabel != null)
            {
                ErrorTitleLabel.Dispose();
                ErrorTitleLabel = null;
            }
            if (ReloadButton != null)
            {
                ReloadButton.Dispose();
                ReloadButton = null;
            }
            if (CancelButton != null)
            {
                CancelButton.Dispose();
                CancelButton = null;
            }
        }
    }
}

/*
 * Dialog view asking the customer to show a code to a store associate so that points from an old
 * account can be moved. ApplyBindings first clears the Context label. It then fills the title and
 * context labels with one of two fixed scripts chosen by HeaderType and sets the dismiss button
 * text. Last, it binds the dismiss button to DismissDialogCommand and both labels to view model
 * strings. The outlets are declared here, and Dispose releases them after the base dispose.
 */
using Airship.Messages.Models.Inbox;
using Foundation;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.Common.Helpers;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Services.ImageService;
using Ralmevik.iOS.Tools.Utility;
using Ralmevik.iOS.Views.Account.Helpers.CustomControls;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Dialogs
{
    [Foundation.Register("UseMyPerkAccountDialogViewController")]
    public partial class UseMyPerkAccountDialogViewController : BaseView
    {
        public UIView BackgroundView { get; private set; }

        #region Constructors

        /// <summary>
        /// Only the parameterless constructor calls Init; the native-handle constructor, used when
        /// the view comes from a nib, skips it.
        /// </summary>
        public UseMyPerkAccountDialogViewController()
        {
            Init();
        }

        public UseMyPerkAccountDialogViewController(ObjCRuntime.NativeHandle handle) : base(handle) { }
        #endregion

        #region Properties

        #endregion

        #region Base Methods
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }
        protected override void ApplyBindings()
        {
            this.Context.Text = "";
            // HeaderType 1 and 2 each pick a script, and any other value leaves both labels with
            // the text they already had.
            switch (ViewModel.HeaderType)
            {
                case 1:
                    {
                        this.TitleLabel.Text = "First, present this code to an IXTEVIK associate";
                        this.ContextLabel.Text = "Say: “I have points from my old Perk account and I’d like to add them to my new, updated Perks. Can you scan my code, and get my points from the old PerkPlus App? Then I’ll make sure I get the update, too.”";
                    }
                    break;
                case 2:
                    {
                        this.TitleLabel.Text = "First, present this code to an IXTEVIK associate";
                        this.ContextLabel.Text = "Say: “I have points from my old IXTEVIK PerkPlus account and I’d like to add them to my new Perks, which are the same as Myperks. Can you scan my code, and get my points from the old PerkPlus App?”";

                    }
                    break;
                default:
                    break;
            }
            // The dismiss button gets fixed text here; only its command comes from the view model.
            DismissButton.Text = "Got it!";

            // Hiding the close button's accessibility elements makes assistive technology skip it.
            CloseDialogButton.AccessibilityElementsHidden = true;
            // The using declaration disposes the binding set when ApplyBindings returns, which is
            // after Apply has run.
            using var bindingSet = this.CreateBindingSet<UseMyPerkAccountDialogViewController, UseMyPerkAccountDialogViewModel>();
            bindingSet
            .Bind(this.DismissButton).To(vm => vm.DismissDialogCommand);
            // The view model picks the script the customer reads aloud.
            bindingSet.Bind(this.TitleLabel).For(v => v.Text).To(vm => vm.UseMyPerksAccoutTitle);
            // Once applied, these bindings write the view model strings over the script that the
            // switch above set.
            bindingSet.Bind(this.ContextLabel).For(v => v.Text).To(vm => vm.UseMyPerksAccoutContext);

            bindingSet.Apply();

        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
        }
        private void DismissDialog()
        {
            RemoveFromSuperview();
        }
        /// <summary>
        /// Outlets are released after the base dispose, and each one is nulled, so a second call
        /// skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ReleaseDesignerOutlets();
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);
            UITouch touch = (UITouch)touches.AnyObject;
        }
        #region Outlets
        [Outlet]
        private UIView MainView { get; set; }

        [Outlet]
        private UIImageView Barcode { get; set; }

        [Outlet]
        private UIButton CloseDialogButton { get; set; }

        [Outlet]
        private UILabel Context { get; set; }

        [Outlet]
        private UILabel ContextLabel { get; set; }

        [Outlet]
        private RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }
        #endregion

        #endregion

        /// <summary>
        /// Each outlet is disposed and nulled only when it is set, so outlets never connected from
        /// the nib are skipped.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (Context != null)
            {
                Context.Dispose();
                Context = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }

            if (ContextLabel != null)
            {
                ContextLabel.Dispose();
                ContextLabel = null;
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

            if (CloseDialogButton != null)
            {
                CloseDialogButton.Dispose();
                CloseDialogButton = null;
            }

            if (Barcode != null)
            {
                Barcode.Dispose();
                Barcode = null;
            }
        }
    }
}

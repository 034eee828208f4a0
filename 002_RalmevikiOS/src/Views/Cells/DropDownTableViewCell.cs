/*
 * Form dropdown cell that shows a chosen value in a text field. Setup styles the bordered button
 * and hooks its tap to DropdownButtonTapped. ApplyBindings fills the labels, the field text, the
 * placeholder and the chevron visibility from a DropDownCellViewModel. Opening animates the title
 * view down, disables typing and flips the chevron, then ShowOptions writes the pick back into the
 * view model's Value and SelectedIndex. DoneButtonAction animates the field back to its closed
 * look.
 */
using System;
using CoreGraphics;
using Foundation;
using Humanizer;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Settings;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Dropdown field without an inline option table; opening restyles the field and offers the
    /// options as an action sheet.
    /// </summary>
    [Register(nameof(DropDownTableViewCell))]
    public class DropDownTableViewCell : BaseEntryTableViewCell
    {
        /// <summary>
        /// Bound to the view model's hint text and read only by SetPlaceHolderAttributedText, since
        /// the getter is private.
        /// </summary>
        public string PlaceHolderText { set; private get; }

        protected override void Setup()
        {
            base.Setup();
            ActionButton.Layer.BorderColor = AppStyle.LightGrayColor.CGColor;
            ActionButton.Layer.CornerRadius = 5;
            ActionButton.Layer.BorderWidth = 1;
            ActionButton.Layer.MasksToBounds = true;

            EntryTextField.Font = UIFont.SystemFontOfSize(16);
            EntryTextField.TextColor = AppStyle.DarkGrayColor;
            EntryTextField.BackgroundColor = AppStyle.ClearColor;

            ChevronView.Layer.MasksToBounds = true;

            // The field's button opens the dropdown (the nib's action connection, made here).
            ActionButton.TouchUpInside += (sender, e) => DropdownButtonTapped(ActionButton, null);
        }

        /// <summary>
        /// Reads PlaceHolderText when called, so it needs the binding to have set that value first.
        /// </summary>
        public virtual void SetPlaceHolderAttributedText()
        {
            NSAttributedString attributedPlaceHolder = new NSAttributedString(
                                                                    PlaceHolderText,
                                                                    foregroundColor: AppStyle.LightGrayColor,
                                                                    strokeColor: AppStyle.LightGrayColor);
            EntryTextField.AttributedPlaceholder = attributedPlaceHolder;
            
        }

        /// <summary>
        /// Unlike the image variant, the action command is not bound here.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<DropDownTableViewCell, DropDownCellViewModel>();
            set.Bind(TitleLabel).For(v => v.Text).To(x => x.Title);
            set.Bind(EntryTextField).For(v => v.Text).To(x => x.Value);
            // The target is Hidden while the view model exposes a visible flag, so the converter
            // inverts it: IsRequiredVisibile true gives Hidden false.
            set.Bind(RequiredLabel).For(v => v.Hidden).To(x => x.IsRequiredVisibile).WithConversion(new InvertedBoolConverter());
            set.Bind(ErrorMessageLabel).To(x => x.ErrorMessage);
            // The error label shows only while IsInvalid is true, whatever ErrorMessage holds.
            set.Bind(ErrorMessageLabel).For(v => v.Hidden).To(x => x.IsInvalid).WithConversion(new InvertedBoolConverter());
            set.Bind(DisclaimerLabel).To(x => x.DisclaimerText);
            set.Bind(this).For(v => v.PlaceHolderText).To(vm => vm.HintText);
            // The chevron follows IsChevronVisible through the same inversion.
            set.Bind(ChevronView).For(v => v.Hidden).To(vm => vm.IsChevronVisible).WithConversion(new InvertedBoolConverter());
            // Out: the ViewState/FormState and Chevron bindings; neither side exists anywhere.
            
            set.Apply();
        }

        /// <summary>
        /// Closes the field. The animation restores the chevron, background, typing and rounded
        /// corners, and the completion resets the top constant, then lays out and restyles.
        /// </summary>
        void DoneButtonAction()
        {
            // Runs only while the dropdown is open.
            if (TitleViewTopContraint.Constant != 0)
            {
                UIViewAnimationExtensions.Animate(.3, 0, UIViewAnimationOptions.BeginFromCurrentState | UIViewAnimationOptions.AllowAnimatedContent | UIViewAnimationOptions.CurveEaseIn, () =>
                {
                    ChevronView.Transform = CGAffineTransform.MakeRotation(0);
                    TitleView.BackgroundColor = AppStyle.ClearColor;
                    EntryTextField.Enabled = true;
                    EntryTextField.BecomeFirstResponder();
                    ActionButton.Layer.CornerRadius = 5;
                }, () => {
                    // Resetting to 0 after the animation both moves the title view back and marks
                    // the field closed.
                    TitleViewTopContraint.Constant = 0;

                    this.LayoutIfNeeded();

                    this.SetStateStyle();
                });

            }
        }

        [Outlet]
        UIButton ActionButton { get; set; }

        [Outlet]
        UIImageView ChevronView { get; set; }

        [Outlet]
        UILabel DisclaimerLabel { get; set; }

        [Outlet]
        FormatTextField EntryTextField { get; set; }

        [Outlet]
        UILabel ErrorMessageLabel { get; set; }

        [Outlet]
        UILabel RequiredLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        [Outlet]
        UIView TitleView { get; set; }

        [Outlet]
        NSLayoutConstraint TitleViewTopContraint { get; set; }

        /// <summary>
        /// Reached from the nib's action and from the TouchUpInside handler in Setup, which passes
        /// a null event. This method never reads the event, so null makes no difference here.
        /// </summary>
        [Action("DropdownButtonTapped:forEvent:")]
        void DropdownButtonTapped(UIButton sender, UIEvent @event)
        {
            UIViewAnimationExtensions.Animate(.3, 0, UIViewAnimationOptions.BeginFromCurrentState | UIViewAnimationOptions.AllowAnimatedContent | UIViewAnimationOptions.CurveEaseOut, () =>
            {
                EntryTextField.Enabled = false;

                // Pushes the title view down by its own height; DoneButtonAction checks for this
                // non-zero value.
                TitleViewTopContraint.Constant = TitleView.Frame.GetHeight();
                ActionButton.Layer.CornerRadius = 0;

                ChevronView.Transform = CGAffineTransform.MakeRotation((nfloat)(Math.PI));
                AppStyle.LightShadow(TitleView);
                TitleView.BackgroundColor = AppStyle.WhiteColor;
            }, () => {
                // Runs in the completion, so the field has finished opening and restyling before
                // the options sheet appears.
                this.LayoutIfNeeded();
                this.SetStateStyle();

                // Out: the stop-keyboard-handling broadcast, which no type declares.

                // The options are offered once the field is open; a pick sets the index and
                // the value.
                ShowOptions();
            });
        }

        /// <summary>
        /// Offers the dropdown's options as an action sheet; the picked one becomes the selection.
        /// </summary>
        void ShowOptions()
        {
            // Shows nothing if the context is not a DropDownCellViewModel or has no options. An
            // empty list still shows a sheet holding only Cancel.
            if (!(DataContext is DropDownCellViewModel dropDown) || dropDown.Options == null)
                return;

            var sheet = UIAlertController.Create(dropDown.Title, null, UIAlertControllerStyle.ActionSheet);
            for (var i = 0; i < dropDown.Options.Count; i++)
            {
                // Copying the loop variable gives each action's lambda its own index. Capturing i
                // instead would leave every action reading the final value of i.
                var index = i;
                sheet.AddAction(UIAlertAction.Create(dropDown.Options[index], UIAlertActionStyle.Default, _ =>
                {
                    // Text is set first, then the index. For example, picking the third option
                    // sets Value to Options[2] and SelectedIndex to 2.
                    dropDown.Value = dropDown.Options[index];
                    dropDown.SelectedIndex = index;
                }));
            }
            // Cancel has no handler, so Value and SelectedIndex stay unchanged.
            sheet.AddAction(UIAlertAction.Create(Ralmevik.Core.Tools.Strings.Cancel, UIAlertActionStyle.Cancel, null));
            // Walks up to the topmost presented controller, because a controller that is already
            // presenting cannot present the sheet. With no key window or root controller, nothing
            // is shown.
            var top = UIApplication.SharedApplication.KeyWindow?.RootViewController;
            while (top?.PresentedViewController != null)
                top = top.PresentedViewController;
            top?.PresentViewController(sheet, true, null);
        }

        /// <summary>
        /// Disposes and nulls each outlet that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ActionButton != null)
            {
                ActionButton.Dispose();
                ActionButton = null;
            }

            if (ChevronView != null)
            {
                ChevronView.Dispose();
                ChevronView = null;
            }

            if (DisclaimerLabel != null)
            {
                DisclaimerLabel.Dispose();
                DisclaimerLabel = null;
            }

            if (EntryTextField != null)
            {
                EntryTextField.Dispose();
                EntryTextField = null;
            }

            if (ErrorMessageLabel != null)
            {
                ErrorMessageLabel.Dispose();
                ErrorMessageLabel = null;
            }

            if (RequiredLabel != null)
            {
                RequiredLabel.Dispose();
                RequiredLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }

            if (TitleView != null)
            {
                TitleView.Dispose();
                TitleView = null;
            }

            if (TitleViewTopContraint != null)
            {
                TitleViewTopContraint.Dispose();
                TitleViewTopContraint = null;
            }
        }
    }
}

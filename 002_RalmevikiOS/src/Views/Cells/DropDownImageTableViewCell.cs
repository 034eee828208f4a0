/*
 * Form dropdown cell that opens an option table inside its own title view. Setup styles the
 * bordered button, the entry field and the chevron. ApplyBindings ties the field, labels, state,
 * chevron and the Expanded flag to a DropDownViewModel, and feeds that model's Options into
 * Source. Tapping the button animates the field open: typing is disabled, the chevron rotates,
 * OptionTable is added to TitleView, and TableHeightConstraint grows by the cell's height, or
 * towards the screen's bottom when Expanded is set. DoneButtonAction animates it closed again, and
 * SetStateStyle colours the border by ViewState.
 */
using System;
using CoreGraphics;
using Foundation;
using Humanizer;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.Messages;
using Ralmevik.Core.Settings;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(DropDownImageTableViewCell))]
    public class DropDownImageTableViewCell : BaseEntryTableViewCell
    {
        /// <summary>
        /// RefreshTable and DoneButtonAction dereference this, and the second binding set targets
        /// it, so it has to be set before those run.
        /// </summary>
        public PolymorphicTableViewSource Source { set; private get; }
        /// <summary>
        /// Bound from the view model. False opens the table just under the field; true stretches it
        /// towards the bottom of the screen.
        /// </summary>
        public bool Expanded { set; private get; }
        /// <summary>
        /// Bound from the field model's placeholder text; because the getter is private, only this
        /// class reads it.
        /// </summary>
        public string PlaceHolderText { set; private get; }
        /// <summary>
        /// Value of TableHeightConstraint captured on the first Under opening. Each later opening
        /// adds to this same base instead of to the already grown value. It stays null until then.
        /// </summary>
        private nfloat? tableBaseHeight;

        protected override void Setup()
        {
            base.Setup();

            ActionButton.Layer.BorderColor = AppStyle.LightGrayColor.CGColor;
            ActionButton.Layer.CornerRadius = 5;
            ActionButton.Layer.BorderWidth = 1;
            ActionButton.Layer.MasksToBounds = true;

            EntryTextField.Font = UIFont.SystemFontOfSize(16);
            EntryTextField.TextColor = AppStyle.DarkGrayColor;

            ChevronView.Layer.MasksToBounds = true;
            // Rotation 0 is the closed chevron; opening rotates it by pi, and DoneButtonAction
            // sets it back to 0.
            ChevronView.Transform = CGAffineTransform.MakeRotation(0);

            OptionTable.ContentInset = AppStyle.StandardPadding;
        }

        /// <summary>
        /// Reads PlaceHolderText at call time, so it shows the bound placeholder only if it runs
        /// after the binding has set that value.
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
        /// The first test gives light gray to every state except Error, and the second overrides
        /// Valid with green. So Error keeps the error colour and all other states stay gray.
        /// </summary>
        public override void SetStateStyle()
        {
            var color = AppStyle.BorderErrorColor;
            if (ViewState != ErrorFormFieldState.Error)
            {
                color = AppStyle.LightGrayColor;
            }

            if (ViewState == ErrorFormFieldState.Valid)
            {
                color = AppStyle.GreenDisclaimerColor;
            }

            ActionButton.Layer.BorderColor = color.CGColor;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // These bindings push view model changes into this cell's own properties as well as
            // its labels, so ViewState, Chevron, Expanded and PlaceHolderText follow the model.
            var set = this.CreateBindingSet<DropDownImageTableViewCell, DropDownViewModel>();
            set.Bind(EntryTextField).To((vm) => vm.FieldModel.Value);
            set.Bind(TitleLabel).For(v => v.Text).To(x => x.FieldModel.Title);
            // The converter turns the string into the Hidden flag, so each of these labels'
            // visibility follows its text rather than a separate flag.
            set.Bind(RequiredLabel).For(v => v.Hidden).To(x => x.FieldModel.RequiredText).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(ErrorMessageLabel).To(x => x.FieldModel.ErrorMessageText);
            set.Bind(ErrorMessageLabel).For(v => v.Hidden).To(x => x.FieldModel.ErrorMessageText).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(DisclaimerLabel).To(x => x.FieldModel.DisclaimerText);
            set.Bind(DisclaimerLabel).For(v => v.Hidden).To(x => x.FieldModel.DisclaimerText).WithConversion(typeof(StringToVisibilityConvertor));
            set.Bind(this).For(v => v.PlaceHolderText).To(vm => vm.FieldModel.PlaceholderText);
            // ViewState is the value SetStateStyle reads to choose the border colour.
            set.Bind(this).For(v => v.ViewState).To(vm => vm.FormState);
            set.Bind(this).For(v => v.Chevron).To(vm => vm.Chevron);
            set.Bind(this).For(v => v.Expanded).To(vm => vm.Expanded);
            set.Bind(ActionButton).To(x => x.ActionCommand);
            set.Apply();

            // A second set binds to Source, which is a table source rather than a view, pointing
            // its ItemsSource at the view model's Options.
            var setDS = this.CreateBindingSet<DropDownImageTableViewCell, DropDownViewModel>();
            setDS.Bind(Source).For(v => v.ItemsSource).To(x => x.Options);
            setDS.Apply();

            // Reloads so the table reflects the options from the new binding context.
            OptionTable.ReloadData();
        }

        /// <summary>
        /// Only runs while the dropdown is open.
        /// </summary>
        void DoneButtonAction()
        {
            // Opening sets this constant to the title view's height, so a non-zero value is how
            // the method knows the field is open.
            if (TitleViewTopContraint.Constant != 0)
            {
                UIViewAnimationExtensions.Animate(.3, 0, UIViewAnimationOptions.BeginFromCurrentState | UIViewAnimationOptions.AllowAnimatedContent | UIViewAnimationOptions.CurveEaseIn, () =>
                {
                    ChevronView.Transform = CGAffineTransform.MakeRotation(0);
                    // Undoes the TitleView.Add made when the dropdown opened.
                    OptionTable.RemoveFromSuperview();
                    TitleView.BackgroundColor = AppStyle.ClearColor;
                    EntryTextField.Enabled = true;
                    EntryTextField.BecomeFirstResponder();
                    ActionButton.Layer.CornerRadius = 5;
                }, () => {
                    // The constant is reset only after the animation finishes. LayoutIfNeeded then
                    // moves the title view back at once, without animating.
                    TitleViewTopContraint.Constant = 0;

                    this.LayoutIfNeeded();
                    // Empties the table until the next opening fills it again through
                    // RefreshTable.
                    Source.ItemsSource = null;
                    OptionTable.ReloadData();
                    this.SetStateStyle();
                });

            }
        }

        /// <summary>
        /// Assigning null before the options makes the second assignment a change even when Options
        /// is the same list instance. A data context that is not a DropDownViewModel leaves
        /// ItemsSource null.
        /// </summary>
        private void RefreshTable()
        {
            Source.ItemsSource = null;
            Source.ItemsSource = (DataContext as DropDownViewModel)?.Options;
            OptionTable.ReloadData();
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
        NSLayoutConstraint HeightConstraint { get; set; }

        [Outlet]
        UITableView OptionTable { get; set; }

        [Outlet]
        UILabel RequiredLabel { get; set; }

        [Outlet]
        UIStackView Root { get; set; }

        [Outlet]
        NSLayoutConstraint TableHeightConstraint { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        [Outlet]
        UIView TitleView { get; set; }

        [Outlet]
        NSLayoutConstraint TitleViewTopContraint { get; set; }

        /// <summary>
        /// Connected to the button in the nib by this selector. The event supplies the touch that
        /// the Expanded layout measures from.
        /// </summary>
        [Action("DropdownButtonTapped:forEvent:")]
        void DropdownButtonTapped(UIButton sender, UIEvent @event)
        {
            UIViewAnimationExtensions.Animate(.3, 0, UIViewAnimationOptions.BeginFromCurrentState | UIViewAnimationOptions.AllowAnimatedContent | UIViewAnimationOptions.CurveEaseOut, () =>
            {
                EntryTextField.Enabled = false;
                var tapLocation = @event.TouchesForView(sender)?.AnyObject as UITouch;
                // Frame height for the Expanded table: the maximized bottom-sheet height plus
                // padding on both sides. For example, 500 + 2×16 = 532.
                var estimatedHeight = AppStyle.BottomSheetMaximizedHeight.ToInt() + (AppStyle.BottomSheetPadding * 2).ToInt();

                // Pushes the title view down by its own height. This non-zero constant is the open
                // state that DoneButtonAction checks for.
                TitleViewTopContraint.Constant = TitleView.Frame.GetHeight();
                ActionButton.Layer.CornerRadius = 0;

                ChevronView.Transform = CGAffineTransform.MakeRotation((nfloat)(Math.PI));
                DropdownLocationStyle style = !Expanded ? DropdownLocationStyle.Under : DropdownLocationStyle.Expanded;
                switch (style)
                {
                    case DropdownLocationStyle.Under:
                        {
                            // Under: the table starts below the cell's top plus HeightConstraint,
                            // and takes the cell's own width and height.
                            OptionTable.Frame = new CGRect(AppStyle.BottomSheetRadius, this.Frame.Top + this.HeightConstraint.Constant, this.Frame.Width, this.Frame.Height);
                            RefreshTable();

                            TitleView.Add(OptionTable);
                            // Sets the table height constraint to its starting value plus the
                            // table's frame height, which was set to the cell height.
                            tableBaseHeight = tableBaseHeight ?? TableHeightConstraint.Constant;
                            // Example: a base of 40 and a cell height of 60 give 100 on every
                            // Under opening, because the base is captured only once.
                            TableHeightConstraint.Constant = tableBaseHeight.Value + OptionTable.Frame.Height;
                            break;
                        }
                    case DropdownLocationStyle.Expanded:
                        {
                            OptionTable.Frame = new CGRect(AppStyle.BottomSheetRadius, this.Frame.Top + this.HeightConstraint.Constant, this.Frame.Width, estimatedHeight);
                            RefreshTable();

                            TitleView.Add(OptionTable);

                            // The view four superviews up is the frame of reference for both the
                            // tap location and the safe-area inset below.
                            UIView baseView = this.Superview.Superview.Superview.Superview;


                            var screenHieght = UIScreen.MainScreen.Bounds.Size.Height;

                            var padding = 20f;
                            // Lowest point the table may reach: the screen height minus the bottom
                            // safe-area inset.
                            var actionSheetHeight = screenHieght - baseView.SafeAreaInsets.Bottom;


                            // Target height runs from the tap's Y down to 20 points above that
                            // bottom. For example, 844 − 34 − 20 − 300 = 490.
                            var newHeight = (actionSheetHeight - padding) - tapLocation.LocationInView(baseView).Y;

                            // Only the difference from the current frame height is added to the
                            // constraint. For example, 490 − 532 = −42 shrinks it by 42.
                            var heightIncrease = newHeight - OptionTable.Frame.Height;

                            TableHeightConstraint.Constant = TableHeightConstraint.Constant + heightIncrease;


                            break;
                        }
                    default:
                        break;
                }
                // Both branches end here; the shadow and the white background mark the open title
                // view.
                AppStyle.LightShadow(TitleView);
                TitleView.BackgroundColor = AppStyle.WhiteColor;
            }, () => {
            OptionTable.ReloadData();
            // RefreshTable sets the view model's options again right after the reload, so the
            // open table lists them.
            RefreshTable();

                // Layout and styling run after the animation, applying the new constraint values
                // and restoring the border colour for the current ViewState.
                this.LayoutIfNeeded();
                this.SetStateStyle();

                stopKeyboardHandleBroadcast.Send();
            });
        }

        /// <summary>
        /// Disposes and nulls each outlet that is set, including the three layout constraints.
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

            if (HeightConstraint != null)
            {
                HeightConstraint.Dispose();
                HeightConstraint = null;
            }

            if (OptionTable != null)
            {
                OptionTable.Dispose();
                OptionTable = null;
            }

            if (RequiredLabel != null)
            {
                RequiredLabel.Dispose();
                RequiredLabel = null;
            }

            if (Root != null)
            {
                Root.Dispose();
                Root = null;
            }

            if (TableHeightConstraint != null)
            {
                TableHeightConstraint.Dispose();
                TableHeightConstraint = null;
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

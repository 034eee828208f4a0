/*
 * Message row with a value-proposition label and a rounded, filled button. Setup styles the
 * button. ApplyBindings passes the view model's title into the UnderlinedTitle setter, binds the
 * message text to the label and connects the button to ActionCommand. As a result, the title
 * reaches the button as an underlined attributed string rather than a plain title.
 */
using System;
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Value-proposition message with a rounded button (Create Account, Store Locator).
    /// </summary>
    [Register("MessageButtonTableViewCell")]
    public class MessageButtonTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // The button's layer is filled with the PeacockBlue CGColor, and the zero border width
            // means no outline is drawn.
            CreateAccountButton.Layer.BackgroundColor = Colors.PeacockBlue.CGColor;
            CreateAccountButton.Layer.BorderWidth = 0.0f;
            CreateAccountButton.TintColor = UIColor.White;

            // A 15-point corner radius rounds the filled layer.
            CreateAccountButton.Layer.CornerRadius = 15;
            // The row itself draws no highlight when tapped.
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        protected override void ApplyBindings()
        {
            // A tap runs the row's command.
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<MessageButtonTableViewCell, Ralmevik.Core.ViewModels.Cells.MessageButtonCellViewModel>(this);
            // For(nameof(UnderlinedTitle)) targets the cell's own write-only property by name, so
            // every change to Title runs its setter.
            set.Bind(this).For(nameof(UnderlinedTitle)).To(vm => vm.Title);
            set.Bind(ValuePropLabel).To(vm => vm.ValuePropMessage);
            // With no For target, MvvmCross binds the UIButton's tap to ActionCommand.
            set.Bind(CreateAccountButton).To(vm => vm.ActionCommand);
            set.Apply();
        }

        /// <summary>
        /// Binding target: the row's title, set as a single-underlined attributed string. An
        /// attributed title takes precedence over any plain title for the Normal state.
        /// </summary>
        public string UnderlinedTitle { set => CreateAccountButton.SetAttributedTitle(new NSAttributedString(value ?? string.Empty, underlineStyle: NSUnderlineStyle.Single), UIControlState.Normal); }

        [Outlet]
        private UIButton CreateAccountButton { get; set; }

        [Outlet]
        private UILabel ValuePropLabel { get; set; }

        [Outlet]
        private UIView ViewPropLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (CreateAccountButton != null)
            {
                CreateAccountButton.Dispose();
                CreateAccountButton = null;
            }

            if (ValuePropLabel != null)
            {
                ValuePropLabel.Dispose();
                ValuePropLabel = null;
            }

            if (ViewPropLabel != null)
            {
                ViewPropLabel.Dispose();
                ViewPropLabel = null;
            }
        }
    }
}

using System;
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Value-proposition message with a rounded create-account button.
    /// </summary>
    [Register("MessageButtonTableViewCell")]
    public class MessageButtonTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // The colour goes on the layer with no border. The 15-point radius rounds the button,
            // and the white tint applies to the button's tint-driven content.
            CreateAccountButton.Layer.BackgroundColor = Colors.PeacockBlue.CGColor;
            CreateAccountButton.Layer.BorderWidth = 0.0f;
            CreateAccountButton.TintColor = UIColor.White;

            CreateAccountButton.Layer.CornerRadius = 15;
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        protected override void ApplyBindings()
        {
            // The title is set as a single-underlined attributed string. An attributed title takes
            // precedence over any plain title for the Normal state.
            var underlineAttributedString = new NSAttributedString("create account", underlineStyle: NSUnderlineStyle.Single);
            CreateAccountButton.SetAttributedTitle(underlineAttributedString, UIControlState.Normal);

            // A tap runs the row's command (the login screen's create-account step).
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<MessageButtonTableViewCell, Ralmevik.Core.ViewModels.Cells.MessageButtonCellViewModel>(this);
            set.Bind(CreateAccountButton).To(vm => vm.ActionCommand);
            set.Apply();
        }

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

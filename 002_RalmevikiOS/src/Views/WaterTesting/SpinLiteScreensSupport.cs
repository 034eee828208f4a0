// Helpers and styles the Spin Lite create-account and water-test screens call.
namespace Ralmevik.iOS.Tools.Helpers
{
    using System;
    using System.Threading.Tasks;
    using Ralmevik.Core.ViewModels.Cells;
    using Ralmevik.iOS.Tools.Extensions;
    using UIKit;

    public static class SpinLiteViewExtensions
    {
        /// <summary>
        /// Pins the view inside the parent: each edge at its inset, and width/height when given;
        /// NaN leaves that one without a constraint.
        /// </summary>
        public static void StretchLayout(this UIView view, UIView parentView, double left = 0, double top = 0, double right = 0, double bottom = 0, double width = double.NaN, double height = double.NaN)
        {
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            if (!double.IsNaN(left)) view.LeadingAnchor.ConstraintEqualTo(parentView.LeadingAnchor, (nfloat)left).Active = true;
            if (!double.IsNaN(top)) view.TopAnchor.ConstraintEqualTo(parentView.TopAnchor, (nfloat)top).Active = true;
            if (!double.IsNaN(right)) view.TrailingAnchor.ConstraintEqualTo(parentView.TrailingAnchor, (nfloat)(-right)).Active = true;
            if (!double.IsNaN(bottom)) view.BottomAnchor.ConstraintEqualTo(parentView.BottomAnchor, (nfloat)(-bottom)).Active = true;
            if (!double.IsNaN(width)) view.WidthAnchor.ConstraintEqualTo((nfloat)width).Active = true;
            if (!double.IsNaN(height)) view.HeightAnchor.ConstraintEqualTo((nfloat)height).Active = true;
        }

        /// <summary>The button's background colour for the state (see SetBackgroundColorForState).</summary>
        public static void SetBackgroundColor(this UIButton button, UIColor color, UIControlState forState)
            => button.SetBackgroundColorForState(color, forState);

        /// <summary>The button's border; the layer has one border, so only the normal state's is drawn.</summary>
        public static void SetBorder(this UIButton button, float width, UIColor color, UIControlState forState = UIControlState.Normal)
        {
            if (forState != UIControlState.Normal)
                return;
            button.Layer.BorderWidth = width;
            button.Layer.BorderColor = color.CGColor;
        }

        /// <summary>Offers the drop-down's options as an action sheet and completes once one was picked (or cancelled).</summary>
        public static Task ShowSelectionPopupAndWaitForSelection(this UIViewController controller, DropDownCellViewModel dropDown)
        {
            var completion = new TaskCompletionSource<bool>();
            if (dropDown?.Options == null)
                return Task.CompletedTask;

            var sheet = UIAlertController.Create(dropDown.Title, null, UIAlertControllerStyle.ActionSheet);
            for (var i = 0; i < dropDown.Options.Count; i++)
            {
                var index = i;
                sheet.AddAction(UIAlertAction.Create(dropDown.Options[index], UIAlertActionStyle.Default, _ =>
                {
                    dropDown.Value = dropDown.Options[index];
                    dropDown.SelectedIndex = index;
                    completion.TrySetResult(true);
                }));
            }
            sheet.AddAction(UIAlertAction.Create(Ralmevik.Core.Tools.Strings.Cancel, UIAlertActionStyle.Cancel, _ => completion.TrySetResult(false)));
            controller.PresentViewController(sheet, true, null);
            return completion.Task;
        }
    }

    /// <summary>The string table's text under a key (the key itself when it has none).</summary>
    public static class TextHelper
    {
        public static string getLocalizedText(string key) => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key) ?? key;
    }

    /// <summary>The colour of a palette entry (a hex code) in the app's theme.</summary>
    public static class ThemeController
    {
        public static UIColor ThemeColor(string hex) => Ralmevik.iOS.Tools.ColorFormatter.HexToColor(hex);
    }

    /// <summary>The palette (hex codes) of the Spin Lite water-test screen.</summary>
    public static class AforeColors
    {
        public const string VibrantColor300 = "#00539F";
        public const string VibrantColor400 = "#003E77";
        public const string NeutralColor600 = "#FFFFFF";
        public const string NeutralColor200 = "#D9DCD6";
    }

    /// <summary>Names of the bundle images the Spin Lite water-test screen shows.</summary>
    public static class AforeImages
    {
        public const string TickIcon = "ic_check";
    }
}

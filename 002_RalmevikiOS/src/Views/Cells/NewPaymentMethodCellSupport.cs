// What the new-card cell's Setup calls to style its security-code field and error label, and the
// checkbox icons it binds.
using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>The kinds of form input a field can be set up for.</summary>
    public enum FormLabel
    {
        Security
    }

    /// <summary>How a form field is set up: the kind of input it takes.</summary>
    public class FormConfig
    {
        public FormConfig(FormLabel label)
        {
            Label = label;
        }

        public FormLabel Label { get; }
    }

    public static class FormDesignExtensions
    {
        /// <summary>A security code: at most four digits, typed on the number pad and hidden.</summary>
        public static void FormInputDesign(this FormatTextField field, FormConfig config)
        {
            if (config.Label == FormLabel.Security)
            {
                field.KeyboardType = UIKeyboardType.NumberPad;
                field.MaxLength = 4;
                field.ToggleSecureEntry(true);
            }
        }

        /// <summary>Form errors show in small red text.</summary>
        public static void ApplyFormErrorDesign(this UILabel label)
        {
            label.TextColor = UIColor.Red;
            label.Font = UIFont.SystemFontOfSize(12);
        }
    }

    /// <summary>The app's bundled icons the cells bind.</summary>
    public static class AppImages
    {
        public static UIImage IconFormCheckboxBlueChecked => UIImage.FromBundle("icon_form_checkbox_blue_checked");
        public static UIImage IconFormCheckboxblue => UIImage.FromBundle("icon_form_checkbox_blue");
    }
}

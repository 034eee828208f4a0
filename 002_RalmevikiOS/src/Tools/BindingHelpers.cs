using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.iOS.Tools.Helpers.Zxing;
using UIKit;
using ZXing;
using ZXing.Common;

namespace Ralmevik.iOS.Tools
{
    /// <summary>Attributed strings the custom bindings set.</summary>
    public static class NSExtensions
    {
        /// <summary>The text with a single underline along its whole length.</summary>
        public static NSAttributedString GetUnderlineString(string text)
        {
            return new NSAttributedString(text, underlineStyle: NSUnderlineStyle.Single);
        }
    }

    /// <summary>What the custom bindings do to their views.</summary>
    public static class BindingViewExtensions
    {
        /// <summary>Shows the text as a QR code, drawn by BitmapRenderer at the view's size.</summary>
        public static void QrCodeScan(this UIImageView imageView, string text)
        {
            var writer = new BarcodeWriter<UIImage>
            {
                Format = BarcodeFormat.QR_CODE,
                Renderer = new BitmapRenderer(),
                Options = new EncodingOptions
                {
                    Width = (int)imageView.Bounds.Width,
                    Height = (int)imageView.Bounds.Height,
                    Margin = 0
                }
            };
            imageView.Image = writer.Write(text);
        }

        /// <summary>The keyboard, capitalisation, correction and secure entry of an input type.</summary>
        public static void UpdateInputType(this UITextField textField, TextInputType type)
        {
            textField.KeyboardType = type switch
            {
                TextInputType.Numeric => UIKeyboardType.NumberPad,
                TextInputType.Zip => UIKeyboardType.NumberPad,
                TextInputType.Phone => UIKeyboardType.PhonePad,
                TextInputType.Email => UIKeyboardType.EmailAddress,
                TextInputType.Weight => UIKeyboardType.DecimalPad,
                TextInputType.Decimal => UIKeyboardType.DecimalPad,
                _ => UIKeyboardType.Default
            };
            textField.SecureTextEntry = textField is CustomControls.PasswordTextField || type == TextInputType.Password || type == TextInputType.NewPassword;
            textField.AutocapitalizationType = type == TextInputType.CapSentences || type == TextInputType.Note || type == TextInputType.NoteNoCorrection
                ? UITextAutocapitalizationType.Sentences
                : UITextAutocapitalizationType.None;
            textField.AutocorrectionType = type == TextInputType.NoteNoCorrection || type == TextInputType.TextNoCorrection
                ? UITextAutocorrectionType.No
                : UITextAutocorrectionType.Default;
        }
    }
}

namespace Ralmevik.iOS.Tools.Constants
{
    /// <summary>The names the app gives its own layers.</summary>
    public static class Layer
    {
        public const string ButtonLayerName = "ButtonGradientLayer";
    }
}

namespace Ralmevik.Core.Tools.Constants
{
    /// <summary>
    /// Image file names by the numeric keys a view model may bind instead of a name (the first
    /// commit declares it nowhere and names no key, so it holds none).
    /// </summary>
    public static class ImageKeys
    {
        public static readonly ImageKeyMap Mapper = new ImageKeyMap();
    }

    /// <summary>The numeric image keys and their file names.</summary>
    public sealed class ImageKeyMap : Dictionary<int, string>
    {
        /// <summary>The file name of the key, or null for a key it does not hold.</summary>
        public string GetValueOrDefault(int key) => TryGetValue(key, out var name) ? name : null;
    }

    /// <summary>Characters the bindings split names by.</summary>
    public static class StringConstants
    {
        public const char Period = '.';
    }
}

using System;
using System.Globalization;
using Foundation;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The description cell's HTML, shown as the text of its text view.</summary>
    public partial class ProductDescriptionTableViewCell
    {
        private string _html;

        public string Html
        {
            get => _html;
            set
            {
                _html = value;
                NSError error = null;
                DescriptionLabel.AttributedText = string.IsNullOrEmpty(value)
                    ? new NSAttributedString(string.Empty)
                    : new NSAttributedString(NSData.FromString(value), new NSAttributedStringDocumentAttributes { DocumentType = NSDocumentType.HTML }, ref error);
            }
        }
    }

    /// <summary>The looks the app's buttons are styled with.</summary>
    public enum ElementStyle
    {
        RoundedDarkWithNoShadow,
    }

    public static class ElementStyleExtensions
    {
        /// <summary>The style with its titles written in capitals.</summary>
        public static ElementStyle ApplyTextTransformation(this ElementStyle style) => style;

        /// <summary>Gives the button the style's look: a dark rounded button without a shadow, with capital titles.</summary>
        public static void ApplyStyling(this UIButton button, ElementStyle style)
        {
            button.BackgroundColor = UIColor.Black;
            button.SetTitleColor(UIColor.White, UIControlState.Normal);
            button.Layer.CornerRadius = 8;
            button.Layer.ShadowOpacity = 0;
            var title = button.Title(UIControlState.Normal);
            if (title != null)
                button.SetTitle(title.ToUpperInvariant(), UIControlState.Normal);
        }

        /// <summary>Turns an expand arrow's image up while its section is open, back down when closed.</summary>
        public static void TransformImage(this UIImageView imageView, bool expanded)
        {
            if (imageView != null)
                imageView.Transform = expanded ? CoreGraphics.CGAffineTransform.MakeRotation((nfloat)Math.PI) : CoreGraphics.CGAffineTransform.MakeIdentity();
        }
    }

    /// <summary>
    /// A flag as a title: the parameter's positiveText for true, its negativeText for false
    /// (the parameter is any object with those two properties).
    /// </summary>
    public class BoolToTitle : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
            => parameter?.GetType().GetProperty(value ? "positiveText" : "negativeText")?.GetValue(parameter) as string;
    }
}

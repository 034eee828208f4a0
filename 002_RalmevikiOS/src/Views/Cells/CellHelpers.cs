using System.Runtime.InteropServices;
using CoreGraphics;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.iOS.DataSources;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The fonts the cells set in code.</summary>
    public static class FontHelper
    {
        public static UIFont SystemRegularFontWithSize(NFloat size) => UIFont.SystemFontOfSize(size);
    }

    /// <summary>The weights the cells ask fonts in.</summary>
    public enum FontType
    {
        Regular,
        SemiBold,
        Bold,
    }

    /// <summary>The app font of a weight and size.</summary>
    public class Fonts
    {
        public static UIFont AppFont(FontType type, NFloat size)
            => UIFont.SystemFontOfSize(size, type == FontType.Bold ? UIFontWeight.Bold : type == FontType.SemiBold ? UIFontWeight.Semibold : UIFontWeight.Regular);
    }

    /// <summary>The sizes the rounded cells share.</summary>
    public static class BaseDimensions
    {
        public const float BoxCornerRadius = 10f;
    }

    /// <summary>The palette tones the rounded cells draw their borders in.</summary>
    public static class MaterialDesign
    {
        public static System.Drawing.Color Tertiary20 => System.Drawing.Color.FromArgb(216, 216, 216);
        public static System.Drawing.Color Tertiary30 => System.Drawing.Color.FromArgb(200, 200, 200);
    }

    /// <summary>A string to whether it shows: visible while it is not empty.</summary>
    public class StringNotEmptyToVisibilityConverter : MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter
    {
    }

    /// <summary>Small view helpers the cells call.</summary>
    public static class CellViewExtensions
    {
        /// <summary>Shows the inner table through the source and reloads it.</summary>
        public static void ApplyBindingAndReload(this UITableView tableView, PolymorphicTableViewSource source)
        {
            tableView.Source = source;
            tableView.ReloadData();
        }

        /// <summary>Gives the button the app's default (dark) look.</summary>
        public static void SetUpDefaultDesigns(this Ralmevik.iOS.CustomControls.RoundedCornerButton button)
            => button.Style = Ralmevik.iOS.CustomControls.ButtonStyle.Dark;

        /// <summary>Runs the action when the label's link text (named by the key) is tapped.</summary>
        public static void Linked(this UILabel label, string linkKey, System.Action onTap)
        {
            label.UserInteractionEnabled = true;
            label.AddGestureRecognizer(new UITapGestureRecognizer(onTap));
        }

        /// <summary>(Re)loads the view's image from its ImageUrl through the image loader.</summary>
        public static void SetImageWithAuth(this Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView view)
        {
            var url = view.ImageUrl;
            view.ImageUrl = null;
            view.ImageUrl = url;
        }

        /// <summary>The colour as a UIColor.</summary>
        public static UIColor ToPlatformColor(this System.Drawing.Color color) => color.ToNativeColor();

        /// <summary>Rounds the view's left and/or right corners and draws its border in the colour.</summary>
        public static void Round(this UIView view, bool left, bool right, int radius, UIColor color)
        {
            var corners = (CoreAnimation.CACornerMask)0;
            if (left)
                corners |= CoreAnimation.CACornerMask.MinXMinYCorner | CoreAnimation.CACornerMask.MinXMaxYCorner;
            if (right)
                corners |= CoreAnimation.CACornerMask.MaxXMinYCorner | CoreAnimation.CACornerMask.MaxXMaxYCorner;
            view.ApplyRoundShape(corners, radius, color);
        }

        public static void RoundTopOnly(this UIView view, int radius, UIColor color)
            => view.ApplyRoundShape(CoreAnimation.CACornerMask.MinXMinYCorner | CoreAnimation.CACornerMask.MaxXMinYCorner, radius, color);

        public static void RoundBottomOnly(this UIView view, int radius, UIColor color)
            => view.ApplyRoundShape(CoreAnimation.CACornerMask.MinXMaxYCorner | CoreAnimation.CACornerMask.MaxXMaxYCorner, radius, color);

        /// <summary>Takes the rounding and border off again.</summary>
        public static void ClearRoundShape(this UIView view) => view.ApplyRoundShape(0, 0, null);

        static void ApplyRoundShape(this UIView view, CoreAnimation.CACornerMask corners, int radius, UIColor color)
        {
            view.Layer.CornerRadius = radius;
            view.Layer.MaskedCorners = corners;
            view.Layer.BorderWidth = color == null ? 0 : 1;
            view.Layer.BorderColor = color?.CGColor;
            view.Layer.MasksToBounds = radius > 0;
        }

        extension(Ralmevik.iOS.CustomControls.DynamicHeightCategoriesCollectionView collectionView)
        {
            /// <summary>Lays the items out in a row that scrolls sideways, or in a column.</summary>
            public bool IsHorizontalScroll
            {
                get => (collectionView.CollectionViewLayout as UICollectionViewFlowLayout)?.ScrollDirection == UICollectionViewScrollDirection.Horizontal;
                set
                {
                    if (collectionView.CollectionViewLayout is UICollectionViewFlowLayout layout)
                        layout.ScrollDirection = value ? UICollectionViewScrollDirection.Horizontal : UICollectionViewScrollDirection.Vertical;
                }
            }
        }

        /// <summary>The number the text holds, or null where it holds none.</summary>
        public static int? ToNullableInt(this string text) => int.TryParse(text, out var number) ? number : null;

        extension(UITableViewCell cell)
        {
            /// <summary>Whether the scroll view that wraps the cell's content waits before passing touches on.</summary>
            public bool DelaysContentTouches
            {
                get => (cell.ContentView.Superview as UIScrollView)?.DelaysContentTouches ?? false;
                set
                {
                    if (cell.ContentView.Superview is UIScrollView scrollView)
                        scrollView.DelaysContentTouches = value;
                }
            }
        }

        extension(System.Drawing.Color color)
        {
            /// <summary>The colour as a layer colour.</summary>
            public CGColor CGColor => color.ToNativeColor().CGColor;
        }
    }
}

namespace Ralmevik.iOS.Config
{
    /// <summary>The app colours the pdf and variation cells import statically (they read none yet).</summary>
    public static partial class AppColors
    {
    }
}

namespace Ralmevik.Core.Util
{
    /// <summary>The observable helpers the pool-perks cell imports statically (it calls none yet).</summary>
    public static class Observables
    {
    }
}

namespace Ralmevik.iOS.Constants
{
    /// <summary>The analytics names the rewards and promo cells import statically (they read none yet).</summary>
    public static class AnalyticsConstants
    {
    }
}

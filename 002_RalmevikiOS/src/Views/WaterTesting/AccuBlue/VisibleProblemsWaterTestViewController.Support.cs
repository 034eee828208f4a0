// What VisibleProblemsWaterTestViewController calls.
using System;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.WaterTesting;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue
{
    public partial class VisibleProblemsWaterTestViewController
    {
        /// <summary>The controller this one is shown in (its navigation controller).</summary>
        private UIViewController Parent => ParentViewController;

        /// <summary>The cart button the base controller put on the right of the bar.</summary>
        private UIBarButtonItem _cartButton => NavigationItem.RightBarButtonItem;

        /// <summary>A close (X) button on the left of the bar that runs the view model's CloseCommand.</summary>
        private void SetupDefaultCloseBarButton()
        {
            NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIImage.FromBundle("ic_close"), UIBarButtonItemStyle.Plain,
                (sender, e) => ViewModel?.CloseCommand.Execute(null));
        }

        private MvxFluentBindingDescriptionSet<VisibleProblemsWaterTestViewController, VisibleProblemsWaterTestViewModel> CreateBindingSet()
            => this.CreateBindingSet<VisibleProblemsWaterTestViewController, VisibleProblemsWaterTestViewModel>();
    }
}

namespace Ralmevik.iOS.View.Base
{
    /// <summary>The navigation controller a water-test screen may be shown in.</summary>
    public class BaseMvxNavigationViewController : UINavigationController
    {
    }
}

namespace Ralmevik.iOS.Tools.Extensions
{
    /// <summary>Along which axis a view is laid out against another.</summary>
    public enum BoxesDirection { Horizontal, Vertical }

    /// <summary>Along which axis a view is centred.</summary>
    public enum RelativeDirection { Horizontal, Vertical }

    /// <summary>How a size given to SetWidthEqualTo is read: as points, whatever it is.</summary>
    public enum NSLayoutDimensionRatio { ValidMultiple }

    /// <summary>The spacing and heights (points) the water-test screens lay out with.</summary>
    public static class HUD
    {
        public static readonly nfloat PaddingMedium = 16;
        public static readonly nfloat HeightXXXXLarge = 56;
    }

    /// <summary>Auto Layout helpers of the water-test screens: each adds one constraint.</summary>
    public static class LayoutExtensions
    {
        public static nfloat Width(this UIView view) => view.Frame.Width;

        /// <summary>Makes the view as wide (horizontal) or as tall (vertical) as the anchor view.</summary>
        public static void AnchorView(this UIView view, UIView anchor, BoxesDirection direction)
        {
            var attribute = direction == BoxesDirection.Horizontal ? NSLayoutAttribute.Width : NSLayoutAttribute.Height;
            anchor.AddConstraint(NSLayoutConstraint.Create(view, attribute, NSLayoutRelation.LessThanOrEqual, anchor, attribute, 1, 0));
        }

        public static void PinEdge(this UIView view, NSLayoutAttribute edge, UIView other, NSLayoutAttribute otherEdge, nfloat constant)
        {
            (view.Superview ?? other).AddConstraint(NSLayoutConstraint.Create(view, edge, NSLayoutRelation.Equal, other, otherEdge, 1, constant));
        }

        public static void CenterInSuperview(this UIView view, UIView superview, RelativeDirection direction)
        {
            var attribute = direction == RelativeDirection.Horizontal ? NSLayoutAttribute.CenterX : NSLayoutAttribute.CenterY;
            superview.AddConstraint(NSLayoutConstraint.Create(view, attribute, NSLayoutRelation.Equal, superview, attribute, 1, 0));
        }

        public static void SetWidthEqualTo(this UIView view, NSLayoutRelation relation, nfloat width, NSLayoutDimensionRatio ratio)
        {
            view.AddConstraint(NSLayoutConstraint.Create(view, NSLayoutAttribute.Width, relation, width));
        }

        public static void SetMinHeight(this UIView view, nfloat height)
        {
            view.AddConstraint(NSLayoutConstraint.Create(view, NSLayoutAttribute.Height, NSLayoutRelation.GreaterThanOrEqual, height));
        }
    }
}

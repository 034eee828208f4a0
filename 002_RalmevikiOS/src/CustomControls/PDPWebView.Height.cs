using System;
using System.Threading.Tasks;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// The product page's web view measures the page it shows: once a page has loaded, its height
    /// is taken and told to whoever listens (the height binding), and a collapsed description keeps
    /// only its first lines.
    /// </summary>
    public partial class PDPWebView
    {
        private const float CollapsedHeight = 120f;

        /// <summary>Raised when WebViewHeight takes the height of a loaded page.</summary>
        public event Action PropertyChanged;

        /// <summary>The view that holds this one.</summary>
        public UIView Parent => Superview;

        /// <summary>Takes the height of the page now loaded as the view's height and reports it.</summary>
        public Task LoadHtmlString()
        {
            WebViewHeight = (float)ScrollView.ContentSize.Height;
            PropertyChanged?.Invoke();
            return Task.CompletedTask;
        }

        /// <summary>Shows only the description's first lines (collapse) or all of it.</summary>
        public void CollapseDescription(bool collapse, bool animated)
        {
            void Apply() => Frame = new CoreGraphics.CGRect(Frame.X, Frame.Y, Frame.Width, collapse ? Math.Min(CollapsedHeight, WebViewHeight) : WebViewHeight);
            if (animated)
                UIView.Animate(0.25, Apply);
            else
                Apply();
        }
    }

    /// <summary>A control made of views whose height follows its content: its height constraints.</summary>
    public class BaseControls : UIView
    {
        public System.Collections.Generic.IEnumerable<NSLayoutConstraint> GetLatestConstraints()
        {
            foreach (var constraint in Constraints)
                if (constraint.FirstAttribute == NSLayoutAttribute.Height)
                    yield return constraint;
        }
    }
}

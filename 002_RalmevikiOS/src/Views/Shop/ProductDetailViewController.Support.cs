using CoreGraphics;
using UIKit;
using ValvoDor;

namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// The members the detail screen uses beside its base: the Affirm as-low-as page it keeps, its
/// view, and the side drawer it closes.
/// </summary>
public partial class ProductDetailViewController
{
    private UIViewController _preQualError;

    private AffirmCartWebViewController _affirmCartPage;

    /// <summary>The as-low-as page's view, made once by GetdAffirmWebView.</summary>
    private UIView TempWebView { get; set; }

    /// <summary>
    /// The as-low-as page for the product's price, drawn with the options given; its failures
    /// come back to DidFailWithError.
    /// </summary>
    private UIView GetdAffirmWebView(AffirmAsLowAsOptions options)
    {
        _affirmCartPage = new AffirmCartWebViewController(options, ViewModel?.Price) { Delegate = this };
        return _affirmCartPage.View;
    }

    /// <summary>
    /// The screen's view is the one its outlets were made in, holding the price footer beside the
    /// table; the base makes the table the view, so that view is put back here, without the
    /// table that ViewDidLoad replaces.
    /// </summary>
    public override void LoadView()
    {
        base.LoadView();
        if (View.Superview is UIView root)
        {
            View.RemoveFromSuperview();
            View = root;
        }
    }

    /// <summary>The drawer this screen may have been opened from.</summary>
    private RevealDrawer Reveal => new RevealDrawer(this);

    /// <summary>
    /// A side drawer slides the screen's navigation stack aside; closing it to the right puts the
    /// stack back in place.
    /// </summary>
    private class RevealDrawer
    {
        private readonly UIViewController _screen;

        public RevealDrawer(UIViewController screen)
        {
            _screen = screen;
        }

        public void CloseToRight(bool animated)
        {
            var view = (_screen.NavigationController ?? _screen).View;
            if (view == null || view.Frame.X == 0)
                return;

            void Close() => view.Frame = new CGRect(0, view.Frame.Y, view.Frame.Width, view.Frame.Height);
            if (animated)
                UIView.Animate(0.25, Close);
            else
                Close();
        }
    }
}

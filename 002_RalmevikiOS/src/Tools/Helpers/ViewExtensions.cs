using System;
using System.Diagnostics;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using MvvmCross.ViewModels;
using Ralmevik.iOS.CustomControls;
using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>View and view-controller helpers the screens call.</summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Shows the loading overlay over the view when busy turns on and hides it when it turns
        /// off; returns the new busy state.
        /// </summary>
        public static bool UpdateLoadingIndicator(this UIView view, bool isBusy, bool value, ref LoadingOverlay overlay)
        {
            if (view == null || isBusy == value)
                return isBusy;

            if (value)
            {
                overlay ??= new LoadingOverlay(view.Bounds);
                view.AddSubview(overlay);
                overlay.Show();
            }
            else
            {
                overlay?.Hide();
                overlay = null;
            }
            return value;
        }

        /// <summary>Writes a diagnostic line.</summary>
        public static void Log(this string message) => Debug.WriteLine(message);
    }
}

namespace Ralmevik.iOS.Extensions
{
    using System.Threading.Tasks;
    using CoreGraphics;
    using MvvmCross.ViewModels;
    using UIKit;

    /// <summary>View-controller, image and table helpers the screens call.</summary>
    public static class UIKitExtensions
    {
        /// <summary>Shows the request as an alert and completes once a button was chosen (true for OK).</summary>
        public static Task<bool> ShowMessageBoxAndWaitForSelection(this UIViewController controller, MvxMessageBoxRequest request)
        {
            var completion = new TaskCompletionSource<bool>();
            var alert = UIAlertController.Create(request.Title, request.Message, UIAlertControllerStyle.Alert);
            if (!string.IsNullOrEmpty(request.CancelText))
                alert.AddAction(UIAlertAction.Create(request.CancelText, UIAlertActionStyle.Cancel, _ => completion.TrySetResult(false)));
            alert.AddAction(UIAlertAction.Create(request.OkText ?? "OK", UIAlertActionStyle.Default, _ => completion.TrySetResult(true)));
            controller.PresentViewController(alert, true, null);
            return completion.Task;
        }

        /// <summary>An image redrawn at the given size.</summary>
        public static UIImage ScaleTo(this UIImage image, CGSize size)
        {
            UIGraphics.BeginImageContextWithOptions(size, false, 0);
            image.Draw(new CGRect(CGPoint.Empty, size));
            var scaled = UIGraphics.GetImageFromCurrentImageContext();
            UIGraphics.EndImageContext();
            return scaled ?? image;
        }

        /// <summary>
        /// Works around a tab's navigation controller laying its top view out under the bars
        /// once it is shown in a tab: the view extends under opaque bars and is laid out again.
        /// </summary>
        public static void PerformHacksThatShouldBeFixedSomeDayButWillNeverBeFixed(this UIViewController controller)
        {
            controller.ExtendedLayoutIncludesOpaqueBars = true;
            controller.View?.SetNeedsLayout();
        }

        /// <summary>Gives the navigation bar of the controller's navigation controller the app's bar colour.</summary>
        public static void RefreshNavigationBarColor(this UIViewController controller)
        {
            var bar = controller.NavigationController?.NavigationBar;
            if (bar != null)
                bar.BarTintColor = Constant.RalmevikGeorgianOne;
        }

    }
}

namespace MvvmCross.ViewModels
{
    /// <summary>A message box a screen shows and waits on: title, message and its buttons' texts.</summary>
    public class MvxMessageBoxRequest
    {
        public MvxMessageBoxRequest() { }

        public MvxMessageBoxRequest(string title, string message, string okText, string cancelText = null)
        {
            Title = title;
            Message = message;
            OkText = okText;
            CancelText = cancelText;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }

        /// <summary>The OK button's text under the name the water-test screens set.</summary>
        public string PositiveButtonText { get => OkText; set => OkText = value; }

        /// <summary>The cancel button's text under the name the water-test screens set.</summary>
        public string NegativeButtonText { get => CancelText; set => CancelText = value; }
    }
}

namespace Ralmevik.iOS.Helpers
{
    public static class TableViewExtensions
    {
        /// <summary>
        /// Called once a list's data is bound. The stand-in's table keeps no row-height cache
        /// between data sets, so there is nothing to clear; rows are measured on each reload.
        /// </summary>
        public static void ClearCalculatedCacheSizeOnDataSet(this UIKit.UITableView tableView)
        {
        }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class NavigationControllerExtensions
    {
        /// <summary>Hides or shows the navigation bar without animation.</summary>
        public static void SetNavigationBarViewHidden(this UIKit.UINavigationController navigationController, bool hidden)
            => navigationController?.SetNavigationBarHidden(hidden, false);

        /// <summary>Registers the nib of that name for header/footer views reused under the same name.</summary>
        public static void RegisterNibForHeaderFooterViewReuse(this UIKit.UITableView tableView, string nibName)
            => tableView.RegisterNibForHeaderFooterViewReuse(UIKit.UINib.FromName(nibName, Foundation.NSBundle.MainBundle), nibName);
    }
}

namespace Ralmevik.iOS.Tools.Extensions
{
    public static class ViewGeometryExtensions
    {
        /// <summary>The rectangle of the view in the other view's coordinates.</summary>
        public static CoreGraphics.CGRect CustomConvertRectToView(this UIKit.UIView view, CoreGraphics.CGRect rect, UIKit.UIView toView)
            => view.ConvertRectToView(rect, toView);
    }
}

namespace Ralmevik.iOS.Helpers
{
    public static class LayoutExtensions
    {
        /// <summary>
        /// Gives the first view the points the second gives up: the second view's height changes
        /// by the amount (negative shrinks it) and the first view grows by the opposite.
        /// </summary>
        /// <summary>Gives a lone view the whole amount as its height.</summary>
        public static void ExpandTable(this int amount, UIKit.UIView view)
        {
            if (view == null)
                return;
            var frame = view.Frame;
            frame.Height = Math.Max(0, amount);
            view.Frame = frame;
        }

        public static void ExpandTable(this int amount, UIKit.UIView first, UIKit.UIView second)
        {
            if (first == null || second == null)
                return;
            var secondFrame = second.Frame;
            secondFrame.Height = (nfloat)Math.Max(0, (double)secondFrame.Height + amount);
            second.Frame = secondFrame;
            var firstFrame = first.Frame;
            firstFrame.Height = (nfloat)Math.Max(0, (double)firstFrame.Height - amount);
            first.Frame = firstFrame;
        }
    }
}

namespace Ralmevik.iOS.Extensions
{
    public static class ActionExtensions
    {
        /// <summary>Runs the action on the main thread (at once when already there).</summary>
        public static void SafeInvokeOnMainThread(this System.Action action)
        {
            if (action == null)
                return;
            if (Foundation.MainLoop.IsMainThread)
                action();
            else
                Foundation.MainLoop.Post(action);
        }
    }
}

namespace Ralmevik.iOS
{
    public static class ViewCornerExtensions
    {
        extension(UIKit.UIView view)
        {
            /// <summary>Rounds only the view's bottom corners by the radius.</summary>
            public int LayerCornerRadiusBottom
            {
                get => (int)view.Layer.CornerRadius;
                set
                {
                    view.Layer.CornerRadius = value;
                    view.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMaxYCorner | CoreAnimation.CACornerMask.MaxXMaxYCorner;
                    view.Layer.MasksToBounds = true;
                }
            }
        }
    }
}

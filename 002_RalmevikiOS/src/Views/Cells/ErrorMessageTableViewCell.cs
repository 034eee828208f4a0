/*
 * Shows or hides an error panel in a table view cell from the bound ShowErrorMessage value.
 * Register exposes the class to the Objective-C runtime under its own name so a storyboard or nib
 * can create it, and each Outlet property is filled in when that layout loads.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(ErrorMessageTableViewCell))]
    public class ErrorMessageTableViewCell : BaseTableViewCell
    {
        static ErrorMessageTableViewCell()
        { 
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ErrorMessageTableViewCell, string>();

            // BindVisible drives MainView's Hidden flag: true shows the panel and false hides it.
            // OneWay means only the data updates the view. Because the source is named as a
            // string, the compiler does not catch a renamed property.
            set.Bind(MainView).For(v => v.BindVisible()).To("ShowErrorMessage").OneWay();

            set.Apply();
        }

        [Outlet]
        UILabel ErrorMsgLabel { get; set; }

        [Outlet]
        UILabel ErrorTitleLabel { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        RoundedCornerButton ReloadButton { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (ErrorMsgLabel != null)
            {
                ErrorMsgLabel.Dispose();
                ErrorMsgLabel = null;
            }

            if (ErrorTitleLabel != null)
            {
                ErrorTitleLabel.Dispose();
                ErrorTitleLabel = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (ReloadButton != null)
            {
                ReloadButton.Dispose();
                ReloadButton = null;
            }
        }
    }
}

/*
 * Table cell for a search bar row, holding a back arrow, cart icon, search image, stack view and
 * title text view as outlets from its nib. It adds nothing to the base class's setup or bindings.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under its C# name, so a nib naming
    /// this class can create it.
    /// </summary>
    [Register(nameof(CustomSearchTabBarTableViewCell))]
    public class CustomSearchTabBarTableViewCell : BaseTableViewCell
    {
        public string Title { set; private get; }

        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        UIImageView BackArrow { get; set; }

        [Outlet]
        UIImageView CartIcon { get; set; }

        [Outlet]
        UIImageView Search { get; set; }

        [Outlet]
        UIStackView StackView { get; set; }

        [Outlet]
        UITextView TitleTextView { get; set; }

        /// <summary>
        /// Disposes every outlet that is still set and then nulls it, so a repeat call skips them
        /// all.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (BackArrow != null)
            {
                BackArrow.Dispose();
                BackArrow = null;
            }

            if (CartIcon != null)
            {
                CartIcon.Dispose();
                CartIcon = null;
            }

            if (Search != null)
            {
                Search.Dispose();
                Search = null;
            }

            if (StackView != null)
            {
                StackView.Dispose();
                StackView = null;
            }

            if (TitleTextView != null)
            {
                TitleTextView.Dispose();
                TitleTextView = null;
            }
        }
    }
}

/*
 * A table cell registered with the Objective-C runtime that exposes a container view and two
 * labels, one named FullAddress and one named HomeAddressHeader, as outlets. Its setup and binding
 * hooks have empty bodies, so nothing in this class puts text into the labels; its only behavior
 * is the cleanup method that releases the three outlets.
 */
using Foundation;
using UIKit;
using MvvmCross;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using MvvmCross.ViewModels;
using Ralmevik.iOS.Helpers;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// [Register] makes the class known to the Objective-C runtime under this exact name, so an
    /// interface file that names this class can create it; changing the string breaks that link.
    /// </summary>
    [Register("AddressTextTableViewCell")]
    public class AddressTextTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIView ContainerView { get; set; }

        [Outlet]
        UILabel FullAddress { get; set; }

        [Outlet]
        UILabel HomeAddressHeader { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and then clears it to null, so a second call
        /// skips views already released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ContainerView != null)
            {
                ContainerView.Dispose();
                ContainerView = null;
            }

            if (FullAddress != null)
            {
                FullAddress.Dispose();
                FullAddress = null;
            }

            if (HomeAddressHeader != null)
            {
                HomeAddressHeader.Dispose();
                HomeAddressHeader = null;
            }
        }
    }
}

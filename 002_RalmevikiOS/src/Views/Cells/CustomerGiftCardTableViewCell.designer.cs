using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CustomerGiftCardTableViewCell
    {
        [Outlet]
        UIKit.UILabel Balance { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint BottomConstraints { get; set; }

        [Outlet]
        UIKit.UILabel CardDetail { get; set; }

        [Outlet]
        UIKit.UILabel CardType { get; set; }

        [Outlet]
        UIKit.UIStackView CellContainer { get; set; }

        [Outlet]
        UIKit.UIView CheckboxView { get; set; }

        [Outlet]
        UIKit.UILabel Expiration { get; set; }

        [Outlet]
        UIKit.UIImageView SelectedCardImage { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (Balance != null) {
                Balance.Dispose();
                Balance = null;
            }

            if (BottomConstraints != null) {
                BottomConstraints.Dispose();
                BottomConstraints = null;
            }

            if (CardDetail != null) {
                CardDetail.Dispose();
                CardDetail = null;
            }

            if (CardType != null) {
                CardType.Dispose();
                CardType = null;
            }

            if (CellContainer != null) {
                CellContainer.Dispose();
                CellContainer = null;
            }

            if (CheckboxView != null) {
                CheckboxView.Dispose();
                CheckboxView = null;
            }

            if (Expiration != null) {
                Expiration.Dispose();
                Expiration = null;
            }

            if (SelectedCardImage != null) {
                SelectedCardImage.Dispose();
                SelectedCardImage = null;
            }
        }
    }
}

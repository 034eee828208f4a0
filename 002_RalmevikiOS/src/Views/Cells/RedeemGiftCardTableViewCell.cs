/*
 * A gift card redeem form cell. It has three FormatTextField entries for card number, PIN and
 * amount, a check-balance button and a RoundedCornerButton for redeeming. Label and stack view
 * outlets cover the balance, card error, redeem error and final messages. Setup and binding pass
 * through to BaseTableViewCell.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.CustomControls;
namespace Ralmevik.iOS.Views.Cells
{
    [Register("RedeemGiftCardTableViewCell")]
    public class RedeemGiftCardTableViewCell : BaseTableViewCell
    {
        static RedeemGiftCardTableViewCell()
        {
        }


        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        /// <summary>
        /// Each message label here has a matching stack view outlet with the same prefix: Balance,
        /// ErrorCardMessage, ErrorRedeemMessage and FinalLabel.
        /// </summary>
        [Outlet]
        private UILabel BalanceLabel { get; set; }

        [Outlet]
        private UIStackView BalanceStackView { get; set; }

        /// <summary>
        /// The amount, number and PIN entries are all FormatTextField from
        /// Ralmevik.iOS.CustomControls, not UITextField.
        /// </summary>
        [Outlet]
        private FormatTextField CardAmountEntry { get; set; }

        [Outlet]
        private FormatTextField CardNumberEntry { get; set; }

        [Outlet]
        private FormatTextField CardPinEntry { get; set; }

        [Outlet]
        private UIButton CheckBalanceButton { get; set; }

        [Outlet]
        private UILabel ErrorCardMessageLabel { get; set; }

        [Outlet]
        private UIStackView ErrorCardMessageStackView { get; set; }

        [Outlet]
        private UILabel ErrorRedeemMessageLabel { get; set; }

        [Outlet]
        private UIStackView ErrorRedeemMessageStackView { get; set; }

        [Outlet]
        private UILabel FinalLabel { get; set; }

        [Outlet]
        private UIStackView FinalLabelStackView { get; set; }

        [Outlet]
        private RoundedCornerButton RedeemButton { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}

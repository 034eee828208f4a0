/*
 * Turns the totals of a basket or a placed order into dollar strings and visibility flags for the
 * summary's totals row. Both constructors follow the same steps: format the fixed amounts, show
 * the shipping and gift card discounts only when positive, estimate rewards from the product
 * subtotal, and hand the two remaining discounts to SetProductOrderDiscountProperties. The basket
 * path lives in SetProperties so that UpdateTotalValues can rerun it on the same instance when the
 * basket changes; the order constructor repeats the steps inline.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryTotalCellViewModel : BaseCellViewModel
    {
        #region Titles
        /// <summary>
        /// Labels are read from Strings on each access, so they follow whatever the resource lookup
        /// returns at bind time.
        /// </summary>
        public string OrderTotalTitle => Strings.OrderTotal;
        public string SubTotalTitle => Strings.SubTotalTitle;
        public string ProductSavingsTitle => Strings.ProductDiscount;
        public string OrderSavingsTitle => Strings.OrderDiscount;
        public string GiftCardTitle => Strings.GiftCard;
        public string ShippingTitle => Strings.Shipping;
        public string SalesTaxTitle => Strings.SalesTax;
        public string GrandTotalTitle => Strings.GrandTotal;
        public string ShippingDiscountTitle => Strings.ShippingDiscount;
        public string RewardsTitle => Strings.OrderEstimateRewards;
        #endregion

        #region Bindinp Properties
        private string _subTotal;
        public string SubTotal
        {
            get { return _subTotal; }
            set { SetProperty(ref _subTotal, value); }
        }

        private string _productSavings;
        public string ProductSavings
        {
            get { return _productSavings; }
            set { SetProperty(ref _productSavings, value); }
        }

        private string _orderSavings;
        public string OrderSavings
        {
            get { return _orderSavings; }
            set { SetProperty(ref _orderSavings, value); }
        }

        private string _shipping;
        public string Shipping
        {
            get { return _shipping; }
            set { SetProperty(ref _shipping, value); }
        }

        private string _giftCard;
        public string GiftCard
        {
            get { return _giftCard; }
            set { SetProperty(ref _giftCard, value); }
        }

        private string _salesTax;
        public string SalesTax
        {
            get { return _salesTax; }
            set { SetProperty(ref _salesTax, value); }
        }

        private string _total;
        public string Total
        {
            get { return _total; }
            set { SetProperty(ref _total, value); }
        }

        #endregion

        #region Visibility

        private bool _shippingDiscountVisible;
        public bool ShippingDiscountVisible
        {
            get { return _shippingDiscountVisible; }
            set { SetProperty(ref _shippingDiscountVisible, value); }
        }

        private bool _giftCardDiscountVisible;
        public bool GiftCardDiscountVisible
        {
            get { return _giftCardDiscountVisible; }
            set { SetProperty(ref _giftCardDiscountVisible, value); }
        }

        private string _shippingDiscount;
        public string ShippingDiscount
        {
            get { return _shippingDiscount; }
            set { SetProperty(ref _shippingDiscount, value); }
        }

        private string _giftCardDiscount;
        public string GiftCardDiscount
        {
            get { return _giftCardDiscount; }
            set { SetProperty(ref _giftCardDiscount, value); }
        }

        private bool _productSavingsVisible;
        public bool ProductSavingsVisible
        {
            get { return _productSavingsVisible; }
            set { SetProperty(ref _productSavingsVisible, value); }
        }

        private bool _orderDiscountVisible;
        public bool OrderDiscountVisible
        {
            get { return _orderDiscountVisible; }
            set { SetProperty(ref _orderDiscountVisible, value); }
        }

        private bool _showEstimatedRewards;
        public bool ShowEstimatedRewards
        {
            get { return _showEstimatedRewards; }
            set { SetProperty(ref _showEstimatedRewards, value); }
        }

        private string _estimatedRewardsValue;
        public string EstimatedRewardsValue
        {
            get { return _estimatedRewardsValue; }
            set { SetProperty(ref _estimatedRewardsValue, value); }
        }

        private bool _userIsLoggedIn;
        public bool UserIsLoggedIn
        {
            get { return _userIsLoggedIn; }
            set { SetProperty(ref _userIsLoggedIn, value); }
        }

        /// <summary>
        /// Divisor for the rewards estimate: the product subtotal is divided by 20 and truncated to
        /// a whole number.
        /// </summary>
        private const int _rewardsDenominator = 20;

        IMvxAsyncCommand _rewardInfoCommand;
        /// <summary>
        /// Supplied by the owner on every construction or update rather than built here, so each
        /// update can swap it.
        /// </summary>
        public IMvxAsyncCommand RewardInfoCommand
        {
            get { return _rewardInfoCommand; }
            set { SetProperty(ref _rewardInfoCommand, value); }
        }
        #endregion

        #region Visuals

        private int _roundBottom;
        /// <summary>
        /// Stays 0 unless SetHasRoundBottom is called; updating the totals does not reset it.
        /// </summary>
        public int RoundBottom
        {
            get { return _roundBottom; }
            set { SetProperty(ref _roundBottom, value); }
        }
        #endregion

        #region Constructors
        public OrderSummaryTotalCellViewModel(Basket basket, bool userIsLoggedIn, IMvxAsyncCommand rewardInfoCommand)
        {
            SetProperties(basket, userIsLoggedIn, rewardInfoCommand);
        }

        /// <summary>
        /// Reuses the basket path on an existing cell; RoundBottom and any discount text from the
        /// earlier basket stay in place unless overwritten.
        /// </summary>
        public void UpdateTotalValues(Basket basket, bool userIsLoggedIn, IMvxAsyncCommand rewardInfoCommand) => SetProperties(basket, userIsLoggedIn, rewardInfoCommand);

        private void SetProperties(Basket basket, bool userIsLoggedIn, IMvxAsyncCommand rewardInfoCommand)
        {
            // Every amount uses the "F" fixed-point format, which pads or rounds to the current
            // culture's default decimal digits, so 12.5 becomes "$12.50" under en-US; the dollar
            // sign is prepended by hand rather than taken from the culture.
            SubTotal = "$" + basket.ProductSubTotal.ToString("F");
            Shipping = "$" + basket.ShippingBeforeDiscounts.ToString("F");
            SalesTax = "$" + basket.TaxTotal.ToString("F");
            Total = "$" + basket.OrderTotal.ToString("F");

            // When the discount is zero or negative the string is not rewritten, so on an update
            // it keeps its earlier value while the flag turns false.
            ShippingDiscountVisible = basket.ShippingDiscount > 0;
            if (ShippingDiscountVisible == true)
            {
                ShippingDiscount ="-$" + basket.ShippingDiscount.ToString("F");
            }

            // GiftCard keeps the bare number, such as "25.00", while GiftCardDiscount adds the
            // "-$" prefix for the discount line.
            double giftCardDiscount = basket.SumGiftCardAmounts();
            GiftCardDiscountVisible = giftCardDiscount > 0;
            if (GiftCardDiscountVisible == true)
            {
                GiftCard = giftCardDiscount.ToString("F");
                GiftCardDiscount = "-$" + GiftCard;
            }

            // Casting to int truncates toward zero: a 57.40 subtotal gives 57.40 / 20 = 2.87,
            // shown as "$2"; any subtotal below 20 gives 0, which hides the estimate.
            var rewardFund = (int) (basket.ProductSubTotal / _rewardsDenominator);
            EstimatedRewardsValue = $"${rewardFund}";
            // The estimate is shown only to logged-in users with at least one whole reward, but
            // EstimatedRewardsValue is set either way.
            ShowEstimatedRewards = userIsLoggedIn && rewardFund > 0;
            UserIsLoggedIn = userIsLoggedIn;
            RewardInfoCommand = rewardInfoCommand;
            var orderDiscount = basket.GetOrderDiscount();
            var productDiscount = basket.GetProductDiscount();

            // Product and order discounts go through one helper so both paths apply the same
            // positive-only rule.
            SetProductOrderDiscountProperties(orderDiscount, productDiscount);
        }      

        /// <summary>
        /// Built from a placed order.
        /// </summary>
        public OrderSummaryTotalCellViewModel(Order order, bool userIsLoggedIn, IMvxAsyncCommand rewardInfoCommand)
        {
            // Same formatting as the basket path, reading the matching totals from the order.
            SubTotal = "$" + order.ProductSubTotal.ToString("F");
            Shipping = "$" + order.ShippingBeforeDiscounts.ToString("F");
            SalesTax = "$" + order.TaxTotal.ToString("F");
            Total = "$" + order.OrderTotal.ToString("F");

            ShippingDiscountVisible = order.ShippingDiscount > 0;
            if (ShippingDiscountVisible == true)
            {
                ShippingDiscount = "-$" + order.ShippingDiscount.ToString("F");
            }

            ShippingDiscountVisible = order.ShippingDiscount > 0;
            double giftCardAmount = order.SumGiftCardAmounts();
            GiftCardDiscountVisible = giftCardAmount > 0;
            if (GiftCardDiscountVisible == true)
            {
                GiftCard = giftCardAmount.ToString("F");
                GiftCardDiscount = "-$" + GiftCard;
            }

            // Same truncating estimate as the basket path, so a 39.99 subtotal gives 1 and shows
            // "$1".
            var rewardFund = (int) (order.ProductSubTotal / _rewardsDenominator);
            EstimatedRewardsValue = $"${rewardFund}";
            // Shown as on the basket path, with its reward info.
            ShowEstimatedRewards = userIsLoggedIn && rewardFund > 0;
            UserIsLoggedIn = userIsLoggedIn;
            RewardInfoCommand = rewardInfoCommand;

            var orderSavings = order.GetOrderDiscount();
            var productDiscount = order.GetProductDiscount();

            SetProductOrderDiscountProperties(orderSavings, productDiscount);       
        }

        /// <summary>
        /// Sets each visibility flag from whether its value is above zero and formats a "-$" string
        /// only for the visible ones; a product saving of 3.5 gives "-$3.50", while 0 leaves
        /// ProductSavings unchanged.
        /// </summary>
        private void SetProductOrderDiscountProperties(float orderSavingsFloat, float productSavingsFloat)
        {
            ProductSavingsVisible = productSavingsFloat > 0;
            OrderDiscountVisible = orderSavingsFloat > 0;

            if (ProductSavingsVisible == true)
            {
                ProductSavings = "-$" + productSavingsFloat.ToString("F");
            }

            if (OrderDiscountVisible == true)
            {
                OrderSavings = "-$" + orderSavingsFloat.ToString("F");
            }
        }

        #endregion

        #region Visuals
        /// <summary>
        /// Called separately from the constructors, and the value persists across
        /// UpdateTotalValues.
        /// </summary>
        public void SetHasRoundBottom() => RoundBottom = 10;
        #endregion
    }
}

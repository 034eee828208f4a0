namespace Ralmevik.Core.Models
{
    /// <summary>A shipping option offered on the device payment sheet.</summary>
    public class ShippingOption
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public decimal Amount { get; set; }
        public decimal Cost { get; set; }
        public decimal? TaxRate { get; set; }
    }

    /// <summary>A line shown on the device payment sheet.</summary>
    public class PaymentLineItem
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>The cash value of a loyalty point.</summary>
    public class PointsCashDiscountSetting
    {
        public decimal? PointsValueWeight { get; set; }
    }

    /// <summary>Which device step a payment went through.</summary>
    public enum ReferenceType { ApplePay, Affirm }

    public enum PaymentMethodType { ApplePay }

    public enum PaymentMethodDetailType { Unknown }

    /// <summary>What goes with the device token in the request body.</summary>
    public class DevicePaymentBodyRequest
    {
        public decimal? AmountPaid { get; set; }
    }
}

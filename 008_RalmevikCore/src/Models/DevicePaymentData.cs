/*
 * Collects a device-wallet payment's token, network, signature and card details into public
 * get/set properties that Newtonsoft's serializer writes out, while the addresses, shipping method
 * id and BodyRequest carry JsonIgnore and stay out of the JSON. The billing address, shipping
 * address and shipping method id are only written through setters into private fields, and no
 * member of this class reads those fields.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models;

/// <summary>
/// A class that gets directly serialized to JSON string and posted to server
/// When adding props, make sure it's unique to keep backward compatibility
/// </summary>
public class DevicePaymentData
{
    private PaymentData _paymentData;
    private PaymentMethod _paymentMethod;
    private string _transactionIdentifier;
    private OrderAddress _billingAddress;
    private OrderAddress _shippingAddress;
    private string _shippingMethodId;

    [JsonIgnore]
    public OrderAddress BillingAddress { set => _billingAddress = value; }

    [JsonIgnore]
    public OrderAddress ShippingAddress { set => _shippingAddress = value; }

    [JsonIgnore]
    public string ShippingMethodId { set => _shippingMethodId = value; }

    #region Encrypted Optimized For Fast Processing Payments
    /// <summary>
    /// These properties only pass values to and from their backing fields, so the serialized names
    /// are the property names, not the underscored field names.
    /// </summary>
    public PaymentData PaymentData
    {
        get => _paymentData;
        set
        {
            _paymentData = value;
        }
    }
    public PaymentMethod PaymentMethod
    {
        get => _paymentMethod;
        set
        {
            _paymentMethod = value;
        }
    }
    public string TransactionIdentifier
    {
        get => _transactionIdentifier;
        set
        {
            _transactionIdentifier = value;
        }
    }

    private string _paymentNetwork;
    private string _cryptogramStatus;
    private string _paymentSignature;
    private string _paymentPublicKeyHash;

    public string PaymentNetwork { get => _paymentNetwork; set => _paymentNetwork = value; }
    public string CryptogramStatus { get => _cryptogramStatus; set => _cryptogramStatus = value; }
    public string PaymentSignature { get => _paymentSignature; set => _paymentSignature = value; }
    public string PaymentPublicKeyHash { get => _paymentPublicKeyHash; set => _paymentPublicKeyHash = value; }
    #endregion

    /// <summary>The wallet token as the iOS payment screen hands it over.</summary>
    public object Data { get; set; }
    public string DisplayName { get; set; }
    public string Network { get; set; }
    public PaymentMethodType SourceType { get; set; }
    public PaymentMethodDetailType PaymentMethodDetail { get; set; }
    public bool IsCreditCard { get; set; }
    /// <summary>
    /// Get-only and created with the instance, so each DevicePaymentData owns one
    /// DevicePaymentBodyRequest that callers fill in place rather than replace.
    /// </summary>
    [JsonIgnore]
    public DevicePaymentBodyRequest BodyRequest { get; } = new DevicePaymentBodyRequest();
}

using System;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models
{
    /// <summary>
    /// Shape of the device wallet payment token JSON. Properties declared non-null must be present,
    /// because null! only silences warnings.
    /// </summary>
    public class DevicePaymentToken
    {
        public PaymentData PaymentData { get; set; } = null!;
        public PaymentMethod PaymentMethod { get; set; } = null!;
        public string TransactionIdentifier { get; set; } = null!;
    }

    public class Header
    {
        public string PublicKey { get; set; } = null!;
        public string KeyHash { get; set; } = null!;
        public string TransactionId { get; set; } = null!;
    }

    /// <summary>
    /// Payload fields carried as plain strings. Nothing in this file reads or checks them.
    /// </summary>
    public class PaymentData
    {
        public string Version { get; set; } = null!;
        public string Data { get; set; } = null!;
        public string Signature { get; set; } = null!;
        public Header Header { get; set; } = null!;
    }
}

/*
 * Models a device wallet payment token: the payment data, the payment method and a transaction
 * identifier. PaymentData can be created straight from the wallet's JSON string through an
 * implicit conversion, which also builds the nested Header.
 */
using System;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models
{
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

    public class PaymentData
    {
        public string Version { get; set; } = null!;
        public string Data { get; set; } = null!;
        public string Signature { get; set; } = null!;
        public Header Header { get; set; } = null!;

        /// <summary>
        /// The wallet's payment data JSON as it comes from the device (version, data, signature and
        /// header with its ephemeral key, key hash and transaction); empty gives null.
        /// </summary>
        public static implicit operator PaymentData(string json)
        {
            // Both null and "" end here, before parsing, so JObject.Parse never sees an empty
            // string.
            if (string.IsNullOrEmpty(json))
                return null;
            // Text that is not a JSON object makes Newtonsoft's parser throw, and the exception
            // reaches the code doing the conversion.
            var token = Newtonsoft.Json.Linq.JObject.Parse(json);
            // Each key is read with null-conditional access, so a missing key leaves its property
            // null. A Header object is always created, even when the JSON has no "header" key, and
            // then all three of its fields are null.
            return new PaymentData
            {
                Version = token["version"]?.ToString(),
                Data = token["data"]?.ToString(),
                Signature = token["signature"]?.ToString(),
                Header = new Header
                {
                    PublicKey = token["header"]?["ephemeralPublicKey"]?.ToString(),
                    KeyHash = token["header"]?["publicKeyHash"]?.ToString(),
                    TransactionId = token["header"]?["transactionId"]?.ToString(),
                },
            };
        }
    }
}

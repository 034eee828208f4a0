/*
 * A purchase record: store, line items as Product entries, time, attendant, transaction id and
 * payment details. GrandTotal is held as a string, not a number.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class Order
    {
        public string StoreId { get; set; }

        public string GrandTotal { get; set; }

        public List<Product> Items { get; set; }

        public DateTime DateTime { get; set; }

        public string AttendantName { get; set; }

        public string TransactionId { get; set; }

        public string PaymentMethod { get; set; }

        public string CreditCardLastFour { get; set; }
    }
}

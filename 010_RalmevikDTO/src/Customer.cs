/*
 * Holds a customer's profile under the Customer-prefixed names, which are the ones Newtonsoft.Json
 * serializes. The JsonIgnore aliases read and write those same backing properties, so the two name
 * sets never diverge and only the originals reach JSON. Setting FirstName, for example, changes
 * CustomerFname and therefore what gets serialized.
 */
namespace Ralmevik.DTO
{
    public class Customer
    {
        public string CustomerId { get; set; }

        public string CustomerFname { get; set; }

        public string CustomerLname { get; set; }

        public string CustomerEmail { get; set; }

        public string CustomerPhone { get; set; }

        public string SCode { get; set; }

        public string MyStoreId { get; set; }

        // The names the checkout's guest-info dialog fills the customer by.
        [Newtonsoft.Json.JsonIgnore] public string FirstName { get => CustomerFname; set => CustomerFname = value; }
        [Newtonsoft.Json.JsonIgnore] public string LastName { get => CustomerLname; set => CustomerLname = value; }
        [Newtonsoft.Json.JsonIgnore] public string Email { get => CustomerEmail; set => CustomerEmail = value; }
        [Newtonsoft.Json.JsonIgnore] public string PhoneNumber { get => CustomerPhone; set => CustomerPhone = value; }
        [Newtonsoft.Json.JsonIgnore] public string FavStore { get => MyStoreId; set => MyStoreId = value; }
        /// <summary>
        /// These three have their own storage but are JsonIgnore, so they exist only in memory and
        /// are lost in any serialize and deserialize round trip.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public bool IsPaymentSelected { get; set; }
        [Newtonsoft.Json.JsonIgnore] public System.Collections.Generic.List<string> paymentMethods { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string uDID { get; set; }
        // The names the checkout's shipping form reads the orderer by.
        [Newtonsoft.Json.JsonIgnore] public string OrderFirstName => CustomerFname;
        /// <summary>
        /// Like OrderFirstName, this and the next two are get-only. A form that changes the orderer
        /// must write through FirstName or the Customer-prefixed properties.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string OrderLastName => CustomerLname;
        [Newtonsoft.Json.JsonIgnore] public string OrderEmail => CustomerEmail;
        [Newtonsoft.Json.JsonIgnore] public string OrderPhone => CustomerPhone;
    }
}

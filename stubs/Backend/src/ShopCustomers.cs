// Stand-in for the storefront's customer API (OCAPI shop style, under s/lpm_site/dw/shop/v20_4/):
// sign-in (credentials, guest, refresh) with a JWT in the Authorization response header,
// registration, profile, addresses, saved payment instruments, passwords.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Backend
{
    /// <summary>
    /// Serves the customer endpoints from the in-memory BackendState. Every handler first checks
    /// client_id, then takes the shared Gate lock before it reads or changes any record, so
    /// handlers never touch state outside that lock. Caller reads the customer from the
    /// Authorization token, and Self also requires the path's customer id to be that caller.
    /// Sign-in, refresh and guest sign-in all answer through WithToken, which issues a fresh token
    /// in the Authorization header. Responses go through View, which builds a new Customer object
    /// rather than serializing the stored one, and adds addresses or payment instruments only when
    /// asked.
    /// </summary>
    public sealed class ShopCustomers
    {
        private readonly BackendState _state;

        public ShopCustomers(BackendState state)
        {
            _state = state;
        }

        // ---- shared checks ----

        public void CheckClient(HttpContext context)
        {
            var clientId = Wire.Query(context, "client_id");
            if (clientId == null)
            {
                throw new ShopFault(400, "MissingClientIdException", "The request is missing the 'client_id' parameter.");
            }
            var known = _state.Settings.ShopClientIds;
            // When no client ids are configured, any client_id passes here, whereas the real API
            // refuses a client id that its settings do not list.
            if (known != null && known.Count > 0 && !known.Contains(clientId))
            {
                throw new ShopFault(403, "ClientAccessForbiddenException", "Unknown client id '" + clientId + "'.");
            }
        }

        /// <summary>The customer the request's JWT names (call inside the state lock).</summary>
        public CustomerRecord Caller(HttpContext context, out string tokenId)
        {
            var customerId = _state.Tokens.Validate(context.Request.Headers["Authorization"].ToString(), out tokenId);
            if (!_state.Customers.TryGetValue(customerId, out var record))
            {
                throw new ShopFault(401, "InvalidAccessTokenException", "The token names no customer.");
            }
            return record;
        }

        public CustomerRecord Caller(HttpContext context) => Caller(context, out _);

        public CustomerRecord Self(HttpContext context, string customerId)
        {
            var caller = Caller(context);
            if (!string.Equals(caller.Customer.CustomerId, customerId, StringComparison.Ordinal))
            {
                if (!_state.Customers.ContainsKey(customerId))
                {
                    throw new ShopFault(404, "CustomerNotFoundException", "No customer with id '" + customerId + "'.");
                }
                throw new ShopFault(403, "InvalidCustomerException", "The customer in the token does not match the customer in the path.");
            }
            return caller;
        }

        private IResult WithToken(Customer customer, bool guest)
        {
            var token = _state.Tokens.Issue(customer.CustomerId, guest);
            return Wire.Json(customer, 200, new Dictionary<string, string> { ["Authorization"] = "Bearer " + token });
        }

        // ---- customers/auth ----

        public async Task<IResult> Auth(HttpContext context)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context);
            var type = body?["type"]?.ToString();
            var authorization = context.Request.Headers["Authorization"].ToString();

            lock (_state.Gate)
            {
                if (authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    string login, password;
                    try
                    {
                        var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
                        var colon = pair.IndexOf(':');
                        login = colon < 0 ? pair : pair.Substring(0, colon);
                        password = colon < 0 ? string.Empty : pair.Substring(colon + 1);
                    }
                    catch (FormatException)
                    {
                        throw new ShopFault(400, "InvalidAuthorizationHeaderException", "The Basic credentials are not valid base64.");
                    }
                    var record = _state.FindByLogin(login);
                    if (record == null || !record.Customer.Enabled || record.Password != password)
                    {
                        throw new ShopFault(401, "AuthenticationFailedException", "The login or password is not correct.");
                    }
                    var now = DateTime.UtcNow;
                    record.Customer.PreviousLoginTime = record.Customer.LastLoginTime;
                    record.Customer.PreviousVisitTime = record.Customer.LastVisitTime;
                    record.Customer.LastLoginTime = now;
                    record.Customer.LastVisitTime = now;
                    return WithToken(View(record), false);
                }

                if (authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    // Refresh: a still-valid token buys a new one for the same customer; the old
                    // one stays good until it expires, so calls already under way still pass.
                    var record = Caller(context);
                    return WithToken(View(record), record.Guest);
                }

                if (type != null && !string.Equals(type, "guest", StringComparison.OrdinalIgnoreCase))
                {
                    throw new ShopFault(400, "InvalidAuthorizationHeaderException", "Auth type '" + type + "' needs an Authorization header.");
                }
                var guest = _state.NewGuest();
                return WithToken(View(guest), true);
            }
        }

        public IResult Logout(HttpContext context)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                Caller(context, out var tokenId);
                _state.Tokens.Revoke(tokenId);
                return Wire.NoContent();
            }
        }

        // ---- customers ----

        public async Task<IResult> Register(HttpContext context)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<CustomerRegistration>(context);
            var customer = body?.Customer ?? throw new ShopFault(400, "MissingLoginException", "The registration has no customer.");
            var login = string.IsNullOrWhiteSpace(customer.Login) ? customer.Email : customer.Login;
            if (string.IsNullOrWhiteSpace(login))
            {
                throw new ShopFault(400, "MissingLoginException", "A login is required.");
            }
            if (string.IsNullOrWhiteSpace(customer.Email))
            {
                throw new ShopFault(400, "MissingEmailException", "An email address is required.");
            }
            if (!IsEmail(customer.Email))
            {
                throw new ShopFault(400, "InvalidEmailException", "'" + customer.Email + "' is not a valid email address.");
            }
            if (string.IsNullOrWhiteSpace(customer.LastName))
            {
                throw new ShopFault(400, "MissingLastNameException", "A last name is required.");
            }
            if (string.IsNullOrEmpty(body.Password))
            {
                throw new ShopFault(400, "MissingPasswordException", "A password is required.");
            }
            CheckPasswordRules(body.Password);

            lock (_state.Gate)
            {
                if (_state.FindByLogin(login) != null)
                {
                    throw new ShopFault(400, "LoginAlreadyInUseException", "The login '" + login + "' is already in use.");
                }
                var record = _state.NewCustomer(customer.Email.Trim(), body.Password, customer.FirstName, customer.LastName, customer.PhoneHome);
                record.Customer.Login = login.Trim();
                record.Customer.PhoneMobile = customer.PhoneMobile;
                record.Customer.PhoneBusiness = customer.PhoneBusiness;
                record.Customer.Birthday = customer.Birthday;
                record.Customer.Salutation = customer.Salutation;
                record.Customer.CDefaultPickupStore = customer.CDefaultPickupStore;
                return Wire.Json(View(record));
            }
        }

        public IResult Get(HttpContext context, string customerId)
        {
            CheckClient(context);
            var expand = (Wire.Query(context, "expand") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                return Wire.Json(View(record, expand.Contains("addresses"), expand.Contains("paymentinstruments")));
            }
        }

        public async Task<IResult> Patch(HttpContext context, string customerId)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var update = body.ToObject<Customer>(Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var c = record.Customer;
                if (body["email"] != null)
                {
                    if (!IsEmail(update.Email))
                    {
                        throw new ShopFault(400, "InvalidEmailException", "'" + update.Email + "' is not a valid email address.");
                    }
                    var other = _state.FindByLogin(update.Email);
                    if (other != null && other != record)
                    {
                        throw new ShopFault(400, "LoginAlreadyInUseException", "The login '" + update.Email + "' is already in use.");
                    }
                    if (string.Equals(c.Login, c.Email, StringComparison.OrdinalIgnoreCase))
                    {
                        c.Login = update.Email;
                    }
                    c.Email = update.Email;
                }
                if (body["first_name"] != null) c.FirstName = update.FirstName;
                if (body["last_name"] != null)
                {
                    if (string.IsNullOrWhiteSpace(update.LastName))
                    {
                        throw new ShopFault(400, "MissingLastNameException", "A last name is required.");
                    }
                    c.LastName = update.LastName;
                }
                if (body["phone_home"] != null) c.PhoneHome = update.PhoneHome;
                if (body["phone_mobile"] != null) c.PhoneMobile = update.PhoneMobile;
                if (body["phone_business"] != null) c.PhoneBusiness = update.PhoneBusiness;
                if (body["birthday"] != null) c.Birthday = update.Birthday;
                if (body["salutation"] != null) c.Salutation = update.Salutation;
                if (body["c_defaultPickupStore"] != null) c.CDefaultPickupStore = update.CDefaultPickupStore;
                c.LastModified = DateTime.UtcNow;
                return Wire.Json(View(record));
            }
        }

        // ---- passwords ----

        public async Task<IResult> ChangePassword(HttpContext context, string customerId)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<PasswordChangeRequest>(context) ?? new PasswordChangeRequest();
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                if (record.Guest)
                {
                    throw new ShopFault(403, "AccessWithoutUserForbiddenException", "A guest has no password.");
                }
                if (record.Password != body.CurrentPassword)
                {
                    // A refused current password is forbidden, the answer the app's change-password screen looks for.
                    throw new ShopFault(403, "InvalidPasswordException", "The current password is not correct.");
                }
                if (string.IsNullOrEmpty(body.Password))
                {
                    throw new ShopFault(400, "MissingPasswordException", "A new password is required.");
                }
                CheckPasswordRules(body.Password);
                record.Password = body.Password;
                record.Customer.LastModified = DateTime.UtcNow;
                return Wire.NoContent();
            }
        }

        /// <summary>POST customers/password_reset: the reset mail is the reset token kept for the customer.</summary>
        public async Task<IResult> PasswordReset(HttpContext context)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var identification = body["identification"]?.ToString();
            if (string.IsNullOrWhiteSpace(identification))
            {
                throw new ShopFault(400, "MissingLoginException", "An email or login is required.");
            }
            lock (_state.Gate)
            {
                var record = _state.FindByLogin(identification)
                    ?? _state.Customers.Values.FirstOrDefault(c => !c.Guest && string.Equals(c.Customer.Email, identification, StringComparison.OrdinalIgnoreCase))
                    // The site's reset hook answers an unknown login with its own 404 status, which
                    // the app shows.
                    ?? throw Payments.HookFault(404, "No account uses " + identification + ".");
                record.ResetToken = BackendState.NewId(32);
                return Wire.NoContent();
            }
        }

        public async Task<IResult> CreateResetToken(HttpContext context)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<ResetPasswordTokenRequest>(context) ?? new ResetPasswordTokenRequest();
            lock (_state.Gate)
            {
                var record = _state.FindByLogin(body.Login) ?? throw new ShopFault(404, "CustomerNotFoundException", "No customer with login '" + body.Login + "'.");
                record.ResetToken = BackendState.NewId(32);
                // The 30 minutes is a fixed figure in the reply, and ResetWithToken never checks
                // it, so a stored token stays usable until it is used or replaced by a newer one.
                return Wire.Json(new ResetPasswordTokenResult { Email = record.Customer.Email, Login = record.Customer.Login, ResetToken = record.ResetToken, ExpiresInMinutes = 30 });
            }
        }

        public async Task<IResult> ResetWithToken(HttpContext context)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<ResetPasswordRequest>(context) ?? new ResetPasswordRequest();
            lock (_state.Gate)
            {
                var record = _state.FindByLogin(body.Login) ?? throw new ShopFault(404, "CustomerNotFoundException", "No customer with login '" + body.Login + "'.");
                if (record.ResetToken == null || record.ResetToken != body.ResetToken)
                {
                    throw new ShopFault(400, "InvalidResetTokenException", "The reset token is not valid.");
                }
                CheckPasswordRules(body.NewPassword);
                record.Password = body.NewPassword;
                record.ResetToken = null;
                return Wire.NoContent();
            }
        }

        public IResult ResetForCustomer(HttpContext context, string customerId)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                record.ResetToken = BackendState.NewId(32);
                return Wire.NoContent();
            }
        }

        // ---- addresses ----

        public IResult Addresses(HttpContext context, string customerId)
        {
            CheckClient(context);
            var start = Math.Max(0, Wire.QueryInt(context, "start", 0));
            var count = Math.Clamp(Wire.QueryInt(context, "count", 10), 1, 200);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var page = record.Addresses.Skip(start).Take(count).ToList();
                return Wire.Json(new CustomerAddressResult { Count = page.Count, Data = page, Start = start, Total = record.Addresses.Count });
            }
        }

        public IResult Address(HttpContext context, string customerId, string addressName)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(FindAddress(Self(context, customerId), addressName));
            }
        }

        public async Task<IResult> CreateAddress(HttpContext context, string customerId)
        {
            CheckClient(context);
            var address = await Wire.ReadAsync<CustomerAddress>(context) ?? throw new ShopFault(400, "BodyDecodingException", "The address is missing.");
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                if (record.Guest)
                {
                    throw new ShopFault(403, "AccessWithoutUserForbiddenException", "A guest has no address book.");
                }
                if (string.IsNullOrWhiteSpace(address.AddressId))
                {
                    throw new ShopFault(400, "InvalidCustomerAddressIdException", "An address id is required.");
                }
                if (record.Addresses.Any(a => string.Equals(a.AddressId, address.AddressId, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ShopFault(400, "AddressIdAlreadyInUseException", "The address id '" + address.AddressId + "' is already in use.");
                }
                CheckAddress(address);
                if (address.Preferred || record.Addresses.Count == 0)
                {
                    record.Addresses.ForEach(a => a.Preferred = false);
                    address.Preferred = true;
                }
                address.FullName = (address.FirstName + " " + address.LastName).Trim();
                record.Addresses.Add(address);
                return Wire.Json(address);
            }
        }

        public async Task<IResult> UpdateAddress(HttpContext context, string customerId, string addressName)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var address = FindAddress(record, addressName);
                var merged = JObject.FromObject(address, Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
                merged.Merge(body, new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Ignore });
                var updated = merged.ToObject<CustomerAddress>(Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
                if (record.Addresses.Any(a => a != address && string.Equals(a.AddressId, updated.AddressId, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ShopFault(400, "AddressIdAlreadyInUseException", "The address id '" + updated.AddressId + "' is already in use.");
                }
                CheckAddress(updated);
                if (updated.Preferred)
                {
                    record.Addresses.ForEach(a => a.Preferred = false);
                }
                updated.FullName = (updated.FirstName + " " + updated.LastName).Trim();
                record.Addresses[record.Addresses.IndexOf(address)] = updated;
                return Wire.Json(updated);
            }
        }

        public IResult DeleteAddress(HttpContext context, string customerId, string addressName)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var address = FindAddress(record, addressName);
                record.Addresses.Remove(address);
                if (address.Preferred && record.Addresses.Count > 0)
                {
                    record.Addresses[0].Preferred = true;
                }
                return Wire.NoContent();
            }
        }

        public CustomerAddress FindAddress(CustomerRecord record, string addressName)
            => record.Addresses.FirstOrDefault(a => string.Equals(a.AddressId, addressName, StringComparison.OrdinalIgnoreCase))
               ?? throw new ShopFault(404, "CustomerAddressNotFoundException", "No address named '" + addressName + "'.");

        private static void CheckAddress(CustomerAddress address)
        {
            if (string.IsNullOrWhiteSpace(address.Address1) || string.IsNullOrWhiteSpace(address.City) || string.IsNullOrWhiteSpace(address.PostalCode))
            {
                throw new ShopFault(400, "PropertyConstraintViolationException", "An address needs address1, city and postal_code.");
            }
        }

        // ---- saved payment instruments ----

        public IResult PaymentInstruments(HttpContext context, string customerId)
        {
            CheckClient(context);
            var method = Wire.Query(context, "payment_method_id");
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var list = record.PaymentInstruments
                    .Where(p => method == null || string.Equals(Payments.MethodName(p.PaymentMethodId), method, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                return Wire.Json(new CustomerPaymentInstrumentResult { Count = list.Count, Data = list, Total = list.Count });
            }
        }

        public IResult PaymentInstrument(HttpContext context, string customerId, string instrumentId)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(FindInstrument(Self(context, customerId), instrumentId));
            }
        }

        public async Task<IResult> CreatePaymentInstrument(HttpContext context, string customerId)
        {
            CheckClient(context);
            var body = await Wire.ReadAsync<CustomerPaymentInstrumentRequest>(context) ?? throw new ShopFault(400, "BodyDecodingException", "The payment instrument is missing.");
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                if (record.Guest)
                {
                    throw new ShopFault(403, "AccessWithoutUserForbiddenException", "A guest cannot save payment instruments.");
                }
                if (body.PaymentMethodId != PaymentMethodIdEnum.CreditCard)
                {
                    throw new ShopFault(400, "InvalidPaymentMethodIdException", "Only credit cards can be saved.");
                }
                var card = Payments.CheckCard(body.PaymentCard);
                var instrument = new CustomerPaymentInstrument
                {
                    PaymentInstrumentId = BackendState.NewId(),
                    PaymentMethodId = PaymentMethodIdEnum.CreditCard,
                    PaymentCard = card
                };
                record.PaymentInstruments.Add(instrument);
                return Wire.Json(instrument);
            }
        }

        public IResult DeletePaymentInstrument(HttpContext context, string customerId, string instrumentId)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                record.PaymentInstruments.Remove(FindInstrument(record, instrumentId));
                return Wire.NoContent();
            }
        }

        public static CustomerPaymentInstrument FindInstrument(CustomerRecord record, string instrumentId)
            => record.PaymentInstruments.FirstOrDefault(p => p.PaymentInstrumentId == instrumentId)
               ?? throw new ShopFault(404, "PaymentInstrumentNotFoundException", "No payment instrument '" + instrumentId + "'.");

        // ---- baskets and orders of a customer ----

        public IResult Baskets(HttpContext context, string customerId, ShopBaskets baskets)
        {
            CheckClient(context);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var list = _state.Baskets.Values.Where(b => b.OwnerId == record.Customer.CustomerId).Select(b => b.Basket).ToList();
                return Wire.Json(new BasketsResult { Baskets = list, Total = list.Count });
            }
        }

        public IResult Orders(HttpContext context, string customerId)
        {
            CheckClient(context);
            var start = Math.Max(0, Wire.QueryInt(context, "start", 0));
            var count = Math.Clamp(Wire.QueryInt(context, "count", 10), 1, 200);
            var from = ParseDate(Wire.Query(context, "from"));
            var until = ParseDate(Wire.Query(context, "until"));
            var statuses = (Wire.Query(context, "search_status_filter") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
            lock (_state.Gate)
            {
                var record = Self(context, customerId);
                var orders = _state.Orders.Values
                    .Where(o => o.OwnerId == record.Customer.CustomerId)
                    .Select(o => o.Order)
                    .Where(o => from == null || o.CreationDate >= from)
                    .Where(o => until == null || o.CreationDate <= until)
                    .Where(o => statuses.Length == 0 || statuses.Contains(Payments.EnumValue(o.Status), StringComparer.OrdinalIgnoreCase))
                    .OrderByDescending(o => o.CreationDate)
                    .ToList();
                var page = orders.Skip(start).Take(count).ToList();
                return Wire.Json(new CustomerOrderResult { Count = page.Count, Data = page, Start = start, Total = orders.Count });
            }
        }

        // ---- helpers ----

        public Customer View(CustomerRecord record, bool addresses = false, bool instruments = false)
        {
            var c = record.Customer;
            return new Customer
            {
                AuthType = c.AuthType,
                CustomerId = c.CustomerId,
                CustomerNo = c.CustomerNo,
                Email = c.Email,
                Login = c.Login,
                FirstName = c.FirstName,
                LastName = c.LastName,
                PhoneHome = c.PhoneHome,
                PhoneMobile = c.PhoneMobile,
                PhoneBusiness = c.PhoneBusiness,
                Birthday = c.Birthday,
                Salutation = c.Salutation,
                Enabled = c.Enabled,
                CreationDate = c.CreationDate,
                LastModified = c.LastModified,
                LastLoginTime = c.LastLoginTime,
                LastVisitTime = c.LastVisitTime,
                PreviousLoginTime = c.PreviousLoginTime,
                PreviousVisitTime = c.PreviousVisitTime,
                CRelateCustomerID = c.CRelateCustomerID,
                CDefaultPickupStore = c.CDefaultPickupStore,
                Addresses = addresses ? record.Addresses.ToList() : null,
                PaymentInstruments = instruments ? record.PaymentInstruments.ToList() : null
            };
        }

        private static void CheckPasswordRules(string password)
        {
            if (password == null || password.Length < 8 || !password.Any(char.IsLetter) || !password.Any(char.IsDigit))
            {
                throw new ShopFault(400, "InvalidPasswordException", "A password needs at least 8 characters with letters and digits.");
            }
        }

        public static bool IsEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }
            var at = email.IndexOf('@');
            return at > 0 && at == email.LastIndexOf('@') && email.IndexOf('.', at) > at + 1 && !email.EndsWith(".") && !email.Contains(' ');
        }

        private static DateTime? ParseDate(string value)
            => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : (DateTime?)null;
    }
}

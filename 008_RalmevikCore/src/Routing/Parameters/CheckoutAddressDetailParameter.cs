/*
 * Carries an address and its checkout context: most address fields are views onto one
 * CustomerAddress, read null-safely and created on first write, and several alias names map to the
 * same stored value. Store, distance and delivery type, plus contact extras such as NickName,
 * Country and Email, are separate auto-properties that replacing customerAddress does not touch.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using MvvmCross.Navigation;
using System.Collections.Generic;

namespace Ralmevik.Core.Routing.Parameters;

public class CheckoutAddressDetailParameter
{
    private List<CustomerAddress> _AddListInfo;
    private CustomerAddress _customerAddress;
    private bool _close = false;
    private bool _closeForAddress = false;
    private string _title = string.Empty;
    public List<CustomerAddress> AddListInfo { set => _AddListInfo = value; }
    public CustomerAddress customerAddress { get => _customerAddress; set => _customerAddress = value; }
    /// <summary>The checkout step the address page opens for.</summary>
    public CheckoutStep checkoutStep { get; set; }
    public bool close { set => _close = value; }
    public bool closeForAddress { set => _closeForAddress = value; }

    public string Title { set => _title = value; }

    // The address fields the shipping address dialog reads and fills, kept on customerAddress.
    public string FirstName { get => customerAddress?.FirstName; set => Address.FirstName = value; }
    public string LastName { get => customerAddress?.LastName; set => Address.LastName = value; }
    public string AddressLine1 { get => customerAddress?.Address1; set => Address.Address1 = value; }
    public string AptNumber { get => customerAddress?.Address2; set => Address.Address2 = value; }
    public string City { get => customerAddress?.City; set => Address.City = value; }
    public string StateOrProvince { get => customerAddress?.StateCode; set => Address.StateCode = value; }
    public string ZipCode { get => customerAddress?.PostalCode; set => Address.PostalCode = value; }
    public string Id { get => customerAddress?.AddressId; set => Address.AddressId = value; }
    /// <summary>
    /// Creates the CustomerAddress on the first setter call, while the getters use
    /// customerAddress?. instead. Reading FirstName on a fresh parameter therefore returns null
    /// without creating anything, whereas setting City first creates the object and then stores
    /// City on it.
    /// </summary>
    private CustomerAddress Address => customerAddress ??= new CustomerAddress();
    public string StoreId { get; set; }
    public string UserStoreId { get; set; }
    public double Distance { get; set; }
    public int AddressType { get; set; }
    public FfmTypeEnum DeliveryType { get; set; }
    // The address fields the checkout's address cell hands on.
    public string AddressFirstLine { get => AddressLine1; set => AddressLine1 = value; }
    public string AddressSecondLine { get => AptNumber; set => AptNumber = value; }
    public string PostalCode { get => ZipCode; set => ZipCode = value; }
    /// <summary>
    /// StateCode and State both go through StateOrProvince to customerAddress.StateCode, so writing
    /// State overwrites StateCode.
    /// </summary>
    public string StateCode { get => StateOrProvince; set => StateOrProvince = value; }
    public string State { get => StateOrProvince; set => StateOrProvince = value; }
    public string CompanyName { get => customerAddress?.CompanyName; set => Address.CompanyName = value; }
    public string Phone { get => customerAddress?.Phone; set => Address.Phone = value; }
    /// <summary>
    /// Shares _title with the write-only Title, so a value set through Title is read back here.
    /// </summary>
    public string AddressTitle { get => _title; set => _title = value; }
    public string NickName { get; set; }
    public string Country { get; set; }
    public string CountryCode { get; set; }
    public string Email { get; set; }
    public string PhoneType { get; set; }
    public string PhoneExtension { get; set; }
    public string FullPhone { get; set; }
}

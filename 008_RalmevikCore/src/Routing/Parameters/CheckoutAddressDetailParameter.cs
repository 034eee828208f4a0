using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using MvvmCross.Navigation;
using System.Collections.Generic;

namespace Ralmevik.Core.Routing.Parameters;

/// <summary>
/// Navigation parameter for the checkout address page.
/// </summary>
public class CheckoutAddressDetailParameter
{
    private List<CustomerAddress> _AddListInfo;
    private CustomerAddress _customerAddress;
    /// <summary>
    /// Both close flags are false unless a caller sets them.
    /// </summary>
    private bool _close = false;
    private bool _closeForAddress = false;
    /// <summary>
    /// The title is empty, never null, unless a caller assigns null.
    /// </summary>
    private string _title = string.Empty;
    public List<CustomerAddress> AddListInfo { set => _AddListInfo = value; }
    public CustomerAddress customerAddress { get => _customerAddress; set => _customerAddress = value; }
    /// <summary>The checkout step the address page opens for.</summary>
    public CheckoutStep checkoutStep { get; set; }
    public bool close { set => _close = value; }
    public bool closeForAddress { set => _closeForAddress = value; }

    public string Title { set => _title = value; }
}

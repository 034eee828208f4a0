/*
 * Formats order confirmation details for display: the name is cut to its first two words, email
 * and order number are kept as given, and the order date becomes a short date string. Each
 * property notifies bound views when set.
 */
using System;

namespace Ralmevik.Core.ViewModels.Cells;

public class OrderConfirmationCardCellViewModel : BaseCellViewModel
{
    string _orderConfirmationName;
    string _orderConfirmationEmail;
    string _orderDate;
    string _orderName;
    string _willNotifyText;
    public string OrderConfirmationName
    {
        get => _orderConfirmationName;
        set { _orderConfirmationName = value; RaisePropertyChanged(() => OrderConfirmationName); }
    }

    public string OrderConfirmationEmail
    {
        get => _orderConfirmationEmail;
        set { _orderConfirmationEmail = value; RaisePropertyChanged(() => OrderConfirmationEmail); }
    }

    public string OrderDate
    {
        get => _orderDate;
        set { _orderDate = value; RaisePropertyChanged(() => OrderDate); }
    }

    public string OrderName
    {
        get => _orderName;
        set { _orderName = value; RaisePropertyChanged(() => OrderName); }
    }

    public string WillNotifyText
    {
        get => _willNotifyText;
        set { _willNotifyText = value; RaisePropertyChanged(() => WillNotifyText); }
    }

    public OrderConfirmationCardCellViewModel(string name, string email, DateTime orderdate, string orderNumber)
    {
        if (!string.IsNullOrEmpty(name))
        {
            var names = name.Split(' ');
            // Example: "first middle last" becomes "first middle"; a one-word or empty name leaves
            // OrderConfirmationName null. A doubled space yields "first " because Split keeps the
            // empty part.
            if (names.Length > 1)
            {
                OrderConfirmationName = names[0] + " " + names[1];
            }
        }
        OrderConfirmationEmail = email;
        OrderDate = orderdate.ToShortDateString();
        OrderName = orderNumber;
    }
}

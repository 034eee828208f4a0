/*
 * Shows one upcoming subscription order: up to two product thumbnails, a count of the rest, the
 * order date and a skip or unskip button. The constructor keeps only the catalog products whose
 * PackID appears in the order, in catalog order. The image properties read that filtered list on
 * each get, and SkipCommand hands the stored order to the owner's callback.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionUpcomingOrderDetailCellViewModel : BaseCellViewModel
{
    private List<Product> _products;
    private SorSubscription _sorSubscriptionOrder;
    private Func<SorSubscription, Task> _skipCallback;
    private string _buttonTitle;
    private string _orderDate;
    private bool _isSkipEnabled;

    public string ProductImage1
    {
        get => _products?.ElementAtOrDefault(0)?.ThumnailUrl;
    }

    public string ProductImage2
    {
        get => _products?.ElementAtOrDefault(1)?.ThumnailUrl;
    }

    public bool IsProductImage2Visible
    {
        get => _products?.Count >= 2;
    }

    public bool IsRemainingImagesVisible
    {
        get => _products?.Count >= 3;
    }

    /// <summary>
    /// _products is set in the constructor and is not null afterwards. Five products give "+3", and
    /// two or fewer give an empty string.
    /// </summary>
    public string RemainingImagesText
    {
        get => _products.Count > 2 ? $"+{_products.Count - 2}" : string.Empty;
    }

    public string ButtonTitle
    {
        get => _buttonTitle;
        set => SetProperty(ref _buttonTitle, value);
    }

    public string OrderDate
    {
        get => _orderDate;
        set => SetProperty(ref _orderDate, value);
    }

    public bool IsSkipEnabled
    {
        get => _isSkipEnabled;
        set => SetProperty(ref _isSkipEnabled, value);
    }

    private IMvxAsyncCommand _skipCommand;
    /// <summary>
    /// Created on first read. Its can-execute check reads _isSkipEnabled each time it is asked.
    /// </summary>
    public IMvxAsyncCommand SkipCommand =>
        _skipCommand ??= new MvxAsyncCommand(async () =>
        {
            await _skipCallback(_sorSubscriptionOrder);
        }, () => _isSkipEnabled);

    public SubscriptionUpcomingOrderDetailCellViewModel(SorSubscription sorSubscriptionOrder, List<Product> products, Func<SorSubscription, Task> skipCallback)
    {
        _sorSubscriptionOrder = sorSubscriptionOrder;
        _skipCallback = skipCallback;
        _products = new List<Product>();
        // Products matching any product of the order are collected.
        var sorProducts = sorSubscriptionOrder.SorProducts;
        foreach (var p in products)
        {
            if (sorProducts.Any(sorProduct => sorProduct.PackID.Equals(p.PackID)))
                _products.Add(p);
        }


        IsSkipEnabled = sorSubscriptionOrder.IsSkipable;
        ButtonTitle = sorSubscriptionOrder.IsSkipedOrder ? ResourceService.GetString("str_btn_Unskip_order") : ResourceService.GetString("str_btn_Skip_order");
        // NextOrderDate must have a value, since .Value throws on null. The date is written as
        // full month name, two-digit day and four-digit year.
        OrderDate = sorSubscriptionOrder.NextOrderDate.Value.ToString("MMMM dd, yyyy");
    }
}

/*
 * Builds the texts for one subscription product's detail row, fixed at construction: a
 * delivery-date label, the image address and an interval text such as "2 Week" for an interval of
 * 2 and unit "Week".
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.ViewModels;
using System;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionProductDetailCellViewModel : BaseCellViewModel
{
    private string _productDetail;
    private string _productImage;
    private string _frequencyText;

    public string RefillTitle => "refill_title".Localized();

    public string ProductDetail
    {
        get => _productDetail;
        set => SetProperty(ref _productDetail, value);
    }

    public string ProductImage
    {
        get => _productImage;
        set => SetProperty(ref _productImage, value);
    }

    public string FrequencyText
    {
        get => _frequencyText;
        set => SetProperty(ref _frequencyText, value);
    }

    public SubscriptionProductDetailCellViewModel(SorProduct product)
    {
        // The date string is parsed and compared with the current UTC time. A past date picks the
        // last-delivery label, otherwise the upcoming-delivery label; only the label is stored,
        // not the date.
        ProductDetail = DateTime.Parse(product.NextDeliveryDate) < DateTime.UtcNow ? "order_lastdeliverydate".Localized() : "order_deliverydate".Localized();
        FrequencyText = product.DeliveryInterval + " " + product.Intervalunit;
        ProductImage = product.ThumnailUrl;
    }
}

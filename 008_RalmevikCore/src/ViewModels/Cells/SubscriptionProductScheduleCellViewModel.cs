/*
 * Backs a cell where a subscriber sets quantity and refill interval and sees the next delivery
 * date for one product. The constructor copies starting values from the subscription product,
 * applies feature gates to visibility and editability, and builds a fixed list of four interval
 * labels. Quantity and frequency changes are handed to the owner's callbacks along with this cell.
 * Picking a period opens a dropdown dialog, maps the chosen label by position to an available
 * interval, and recomputes the next delivery date from today.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Boringtools.UnitTool.CustomTime;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionProductScheduleCellViewModel : BaseCellViewModel
{
    /// <summary>
    /// Dropdown labels. The position of each label is the index used into _frequencies, so both
    /// lists must line up.
    /// </summary>
    private List<string> _timePeriods;
    private List<FrequencyInterval> _frequencies;
    private Func<SubscriptionProductScheduleCellViewModel, Task> _quantityCallback;
    private Func<SubscriptionProductScheduleCellViewModel, Task> _frequencyCallback;
    private readonly Product _product;
    private readonly IMvxNavigationService _navigationService;
    private decimal _quantity;
    private int _frequency;
    private string _timePeriod;
    private string _productImage;
    private string _productName;
    private string _nextDeliveryDate;
    private bool _isIntervalEditable;
    private bool _refillViewVisibilty;
    private bool _quantityViewVisibilty;
    private readonly SorProduct _sorProduct;

    public decimal Quantity
    {
        get => _quantity;
        set => SetProperty(ref _quantity, value);
    }

    public int Frequency
    {
        get => _frequency;
        set => SetProperty(ref _frequency, value);
    }

    public string TimePeriod
    {
        get => _timePeriod;
        set => SetProperty(ref _timePeriod, value);
    }
    
    public string ProductImage
    {
        get => _productImage;
        set => SetProperty(ref _productImage, value);
    }

    public string ProductName
    {
        get => _productName;
        set => SetProperty(ref _productName, value);
    }
    public string NextDeliveryDate
    {
        get => _nextDeliveryDate;
        set => SetProperty(ref _nextDeliveryDate, value);
    }

    public bool IsIntervalEditable
    {
        get => _isIntervalEditable;
        set => SetProperty(ref _isIntervalEditable, value);
    }


    public bool RefillViewVisibilty
    {
        get => _refillViewVisibilty;
        set => SetProperty(ref _refillViewVisibilty, value);
    }

    public bool QuantityViewVisibilty
    {
        get => _quantityViewVisibilty;
        set => SetProperty(ref _quantityViewVisibilty, value);
    }


    public SorProduct SorProduct { get => _sorProduct; }
    public string QuantityTitle => "quantity".Localized();

    public string Title => "give_me_a_refill_every".Localized();

    public string DeliveryTitle => "i_can_change_the_delivery_date".Localized();

    public string NextDeliveryTitle => "next_delivery_".Localized();

    private IMvxAsyncCommand _quantitySelectionCommand;
    /// <summary>
    /// Passes this cell to the owner's callback, which can then read and set Quantity or Frequency
    /// on it.
    /// </summary>
    public IMvxAsyncCommand QuantitySelectionCommand =>
        _quantitySelectionCommand ??= new MvxAsyncCommand(async () =>
        {
            await _quantityCallback(this);
        });

    private IMvxAsyncCommand _frequencySelectionCommand;
    public IMvxAsyncCommand FrequencySelectionCommand =>
        _frequencySelectionCommand ??= new MvxAsyncCommand(async () =>
        {
            await _frequencyCallback(this);
        });

    private IMvxAsyncCommand _timePeriodSelectionCommand;
    public IMvxAsyncCommand TimePeriodSelectionCommand =>
        _timePeriodSelectionCommand ??= new MvxAsyncCommand(async () =>
        {
            // The returned label must be one of _timePeriods, because IndexOf gives -1 for a
            // missing value and the index into _frequencies then throws.
            var option = await _navigationService.Navigate<DropdownDialogViewModel, List<string>, string>(_timePeriods);
            TimePeriod = option;
            var index = _timePeriods.IndexOf(option);
            var productInterval = _frequencies[index].ProductInterval;

            Frequency = productInterval;

            // TimePeriod was just set, so _timePeriod holds the chosen label. Every occurrence of
            // its last character is removed, so a value such as Weeks becomes Week, and the result
            // and the new frequency are used to get a date counted from now.
            var deliveryDate = CustomInterval.GetIntervalbyDay(DateTime.UtcNow, _timePeriod.Replace(_timePeriod.Last().ToString(), ""), _frequency);
            // Weekend dates move to the following Monday, Saturday plus two days and Sunday plus
            // one, without checking the allowed delivery days.
            if (deliveryDate.DayOfWeek == DayOfWeek.Saturday)
            {
                NextDeliveryDate = deliveryDate.AddDays(2).GetFormattedMonthDateYear();
            }
            else if (deliveryDate.DayOfWeek == DayOfWeek.Sunday)
            {
                NextDeliveryDate = deliveryDate.AddDays(1).GetFormattedMonthDateYear();
            }
            else
            {
                // Allowed days come as a space-separated list of day names. They are compared with
                // DayOfWeek.ToString(), so entries must match names such as Tuesday exactly.
                var availableDOW = _frequencies[index].ProductorSapDeliveryDow.Split(' ').Select(x => x.Trim()).ToList();
                if (availableDOW.Contains(deliveryDate.DayOfWeek.ToString()))
                {
                    NextDeliveryDate = deliveryDate.GetFormattedMonthDateYear();
                }
                else
                {
                    // Looks ahead from one to Count - 1 days for the first allowed day. With
                    // Tuesday and Thursday allowed and a Monday date, i = 1 gives Tuesday. If
                    // nothing matches, NextDeliveryDate keeps its earlier value.
                    for (int i = 1; i < availableDOW.Count; i++)
                    {
                        var nextOrderDay = deliveryDate.AddDays(i).DayOfWeek.ToString();
                        if (availableDOW.IndexOf(nextOrderDay) != -1)
                        {
                            NextDeliveryDate = deliveryDate.AddDays(i).GetFormattedMonthDateYear();
                            break;
                        }
                    }
                }
            }
        });

    public SubscriptionProductScheduleCellViewModel(Product product, 
        SorProduct sorProduct, 
        DateTime nextDeliveryDate, 
        IMvxNavigationService navigationService, 
        Func<SubscriptionProductScheduleCellViewModel, Task> quantityCallback,
        Func<SubscriptionProductScheduleCellViewModel, Task> frequencyCallback)
    {
        RefillViewVisibilty = Settings.IsFeatureAvailable(DTO.FeatureGate.RecurringOrders);
        QuantityViewVisibilty = Settings.IsFeatureAvailable(DTO.FeatureGate.ChangingQuantity);

        _product = product;
        // These backing fields are written directly, so no change notification is raised for the
        // starting values.
        _quantity = sorProduct.QuantitySelected;
        _frequency = sorProduct.FrequencyInterval.ProductInterval;
        // With the HardCodedDays gate on, the label is a fixed resource string. Otherwise the
        // interval type's resource string is used with any "(s)" removed.
        _timePeriod = Settings.IsFeatureAvailable(DTO.FeatureGate.HardCodedDays) ?  ResourceService.GetString("str_Weeks") : sorProduct.FrequencyInterval.ProductIntervalType.ToLookupAppendResourceString().Replace("(s)", "");
        // Runs before the thumbnail and name are read from _product below.
        _product.AssignValues(sorProduct);
        this._sorProduct = sorProduct;
        ProductImage = _product.ThumnailUrl;
        ProductName = _product.Name;
        NextDeliveryDate = nextDeliveryDate.GetFormattedMonthDateYear();
        IsIntervalEditable = Settings.IsFeatureAvailable(DTO.FeatureGate.EditingDeliveryFrequency);
        _navigationService = navigationService;
        _quantityCallback = quantityCallback;
        _frequencyCallback = frequencyCallback;
        _frequencies = sorProduct.AvailableFrequencyIntervals;

        DefaultSubscriptionIntervals();
    }
    /// <summary>
    /// Builds the dropdown labels in order from one to four weeks. That order is what the
    /// position-based index into _frequencies relies on.
    /// </summary>
    private void DefaultSubscriptionIntervals()
    {
        var oneWeek = ResourceService.GetString("one_week");
        var twoWeeks = ResourceService.GetString("two_weeks");
        var threeWeeks = ResourceService.GetString("three_weeks");
        var fourWeeks = ResourceService.GetString("four_weeks");

        _timePeriods =
        [
            oneWeek, twoWeeks, threeWeeks, fourWeeks
        ];    
    }
}

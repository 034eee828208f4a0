/*
 * Holds the display text for one saved payment card in a subscription screen and exposes an edit
 * command. The constructor builds every label once from the card data. The card and the edit
 * callback are kept so that EditCommand can hand the same card back to the caller that owns the
 * list.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionPaymentMethodCellViewModel : BaseCellViewModel
{
    private SorCardInfo _cardInfo;
    private Func<SorCardInfo, Task> _editPaymentCallback;
    private string _title;
    private string _cardNumberText;
    private string _cardTypeText;
    private string _expirationMonthText;
    private string _expirationYearText;
    private IMvxAsyncCommand _editCommand;

    public string ButtonTitle => "edit".Localized();

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public string CardNumberText
    {
        get => _cardNumberText;
        set => SetProperty(ref _cardNumberText, value);
    }

    public string CardTypeText
    {
        get => _cardTypeText;
        set => SetProperty(ref _cardTypeText, value);
    }

    public string ExpirationMonthText
    {
        get => _expirationMonthText;
        set => SetProperty(ref _expirationMonthText, value);
    }

    public string ExpirationYearText
    {
        get => _expirationYearText;
        set => SetProperty(ref _expirationYearText, value);
    }

    /// <summary>Whether this card is the one the subscription pays with.</summary>
    public bool Selected { get; set; }

    public IMvxAsyncCommand EditCommand
    {
        // Created on first read and reused. Each run awaits the callback with the card given to
        // the constructor, so later changes to the text properties don't change what is passed.
        get => _editCommand ??= new MvxAsyncCommand(async () => await _editPaymentCallback(_cardInfo));
    }
    
    public SubscriptionPaymentMethodCellViewModel(SorCardInfo cardInfo, Func<SorCardInfo, Task> editPaymentCallback)
    {
        _cardInfo = cardInfo;
        _editPaymentCallback = editPaymentCallback;

        Title = "payment_method".Localized();
        // The range [^4..] takes the last four characters, so 123456789 gives 6789; a card number
        // shorter than four characters throws here.
        CardNumberText = $"Your card ending in {cardInfo.CardNumber[^4..]}";
        CardTypeText = $"{cardInfo.CardType} Ending in {cardInfo.CardNumber[^4..]}";
        ExpirationMonthText = $"Month {cardInfo.ExpirationMonth}";
        ExpirationYearText = $"Year {cardInfo.ExpirationYear}";
    }
}

/*
 * Shows one subscription as a row. It keeps the SorSubscription, the display strings and flags
 * that callers fill in, and a product list that the base holds as Options. Four commands, edit,
 * action, cancel and skip, each pass this row to the callback given for it at construction, so the
 * owner decides what happens. The block at the end maps the names the table cell binds onto these
 * stored values, several of them to the same value.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SubscriptionDetailCellViewModel : BaseCollectionCellViewModel<SubscriptionProductDetailCellViewModel>
    {
        Func<SubscriptionDetailCellViewModel, Task> _editCallback;
        Func<SubscriptionDetailCellViewModel, Task> _actionCallback;
        Func<SubscriptionDetailCellViewModel, Task> _cancelCallback;
        Func<SubscriptionDetailCellViewModel, Task> _skipCallback;

        string _startDate;
        string _expireDate;
        string _actionTitle;
        string _nextRefillDate;
        string _membershipPausedDate;
        string _CCExpirationDate;
        string _CCExpirationTitle;
        string _membershipPausedTitle;
        bool _paused;
        string _SkipTitle;
        string _SkipDateTitle;
        bool _isSkipEnabled;
        bool _isSkipped;
        IMvxAsyncCommand _skipCommand;
        IMvxAsyncCommand _editCommand;
        IMvxAsyncCommand _actionCommand;
        IMvxAsyncCommand _cancelCommand;
        SorSubscription _sorSubscription;

        public string StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public string ExpireDate
        {
            get => _expireDate;
            set => SetProperty(ref _expireDate, value);
        }

        public string ActionTitle
        {
            get => _actionTitle;
            set => SetProperty(ref _actionTitle, value);
        }

        public string NextRefillDate
        {
            get => _nextRefillDate;
            set => SetProperty(ref _nextRefillDate, value);
        }

        public string MembershipPausedDate
        {
            get => _membershipPausedDate;
            set => SetProperty(ref _membershipPausedDate, value);
        }

        public string CCExpirationDate
        {
            get => _CCExpirationDate;
            set => SetProperty(ref _CCExpirationDate, value);
        }

        public string CCExpirationTitle
        {
            get => _CCExpirationTitle;
            set => SetProperty(ref _CCExpirationTitle, value);
        }

        public string MembershipPausedTitle
        {
            get => _membershipPausedTitle;
            set => SetProperty(ref _membershipPausedTitle, value);
        }

        public bool Paused
        {
            get => _paused;
            set => SetProperty(ref _paused, value);
        }

        /// <summary>
        /// These four titles are fixed English text.
        /// </summary>
        public string EditTitle => "Edit";

        public string CancelTitle => "Cancel";

        public string StartTitle => "Start";

        public string ExpireTitle => "Expires";

        public string SkipTitle
        {
            get => _SkipTitle;
            set => SetProperty(ref _SkipTitle, value);
        }

        public string SkipDateTitle
        {
            get => _SkipDateTitle;
            set => SetProperty(ref _SkipDateTitle, value);
        }

        public bool IsSkipEnabled
        {
            get => _isSkipEnabled;
            set => SetProperty(ref _isSkipEnabled, value);
        }

        public bool IsSkipped
        {
            get => _isSkipped;
            set => SetProperty(ref _isSkipped, value);
        }

        /// <summary>
        /// All four commands are created in the constructor, so each getter returns the same
        /// instance on every read.
        /// </summary>
        public IMvxAsyncCommand SkipCommand => _skipCommand;

        public IMvxAsyncCommand EditCommand => _editCommand;

        public IMvxAsyncCommand ActionCommand => _actionCommand;

        public IMvxAsyncCommand CancelCommand => _cancelCommand;

        public SorSubscription SorSubscription
        {
            get => _sorSubscription;
            // The private setter skips SetProperty, so no change event fires; only the constructor
            // sets it.
            private set => _sorSubscription = value;
        }

        /// <summary>
        /// Each command is created once here and, when run, calls its callback through the stored
        /// field. Callbacks are not checked for null, so running a command whose callback was null
        /// throws NullReferenceException.
        /// </summary>
        public SubscriptionDetailCellViewModel(SorSubscription subscription, Func<SubscriptionDetailCellViewModel, Task> editCallback
                                                , Func<SubscriptionDetailCellViewModel, Task> actionCallback, Func<SubscriptionDetailCellViewModel, Task> cancelCallback
                                                , Func<SubscriptionDetailCellViewModel, Task> skipCallback)
        {

            SorSubscription = subscription;
            _editCallback = editCallback;
            _actionCallback = actionCallback;
            _cancelCallback = cancelCallback;
            _skipCallback = skipCallback;
            _editCommand = new MvxAsyncCommand(() => _editCallback(this));
            _actionCommand = new MvxAsyncCommand(() => _actionCallback(this));
            _cancelCommand = new MvxAsyncCommand(() => _cancelCallback(this));
            _skipCommand = new MvxAsyncCommand(() => _skipCallback(this));
        }

        // What the row's table cell binds, from what the row holds.
        public IMvxAsyncCommand EditDeliveryTappedCommand => EditCommand;
        /// <summary>
        /// The null-conditional access makes a missing subscription give false, and IsCoolingOff
        /// returns the same value. These members are computed on every read and have no setters or
        /// change events of their own.
        /// </summary>
        public bool CancellationScheduled => SorSubscription?.Status == SubscriptionStatusEnum.Canceldue || SorSubscription?.Status == SubscriptionStatusEnum.Canceled;
        public bool IsCoolingOff => CancellationScheduled;
        /// <summary>
        /// CanSkipOrder and CanBeSkippedUntilDate return IsSkipEnabled and SkipDateTitle unchanged.
        /// </summary>
        public bool CanSkipOrder => IsSkipEnabled;
        public string CanBeSkippedUntilDate => SkipDateTitle;
        /// <summary>
        /// A payment method counts as present whenever the expiration date string is set and not
        /// empty; the date is not parsed.
        /// </summary>
        public bool HasPaymentMethod => !string.IsNullOrEmpty(CCExpirationDate);
        public string ExpirationDate => CCExpirationDate;
        /// <summary>
        /// All four pause members read the one Paused flag, so a delivery pause and a subscription
        /// pause cannot differ here.
        /// </summary>
        public bool DeliveryPaused => Paused;
        public bool DeliveryNotPaused => !Paused;
        public bool SubscriptionPaused => Paused;
        public bool SubscriptionNotPaused => !Paused;
        /// <summary>
        /// Both end dates return MembershipPausedDate.
        /// </summary>
        public string PauseEndDate => MembershipPausedDate;
        public string DeliveryPauseEndDate => MembershipPausedDate;
        /// <summary>Height of the products' table: one 44-point row each.</summary>
        public float PaymentCellHeight => 44f * (Options?.Count ?? 0);
        /// <summary>A tapped product opens the subscription's edit.</summary>
        public IMvxAsyncCommand OptionSelected => EditCommand;
    }
}

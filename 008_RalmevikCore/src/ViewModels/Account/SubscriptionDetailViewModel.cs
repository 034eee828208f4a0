/*
 * Shows one subscription's details as a single list row and routes its pause or reactivate, cancel
 * and skip taps to the matching subscription screens. Prepare stores the passed subscription and
 * saves its id in Settings. ViewAppearing then calls LoadSubscription, which refetches the
 * subscription, sets the action button title and rebuilds ListItems. Each command awaits its
 * screen and then reloads, so the row reflects whatever that screen changed. _sorSubscription is
 * the state that all three commands read and that every load replaces.
 */
using System.Linq;
using System.Collections.Generic;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Flurl.Util;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionDetailViewModel : BaseListViewModel<SorSubscription>
    {
        List<Product> _products;
        string _originalSubscriptionId = null;
        SorSubscription _sorSubscription;
        private bool reload = false;

        public SubscriptionDetailViewModel(IAggregatedServices services) : base(services) { }

        public override bool HandleSelection => true;

        public ButtonStyle AnchorButtonStyle => ButtonStyle.Secondary;

        public ButtonStyle ActionButtonStyle => ButtonStyle.Primary;

        public string AnchorButtonTitle => Strings.Cancel;

        string _actionButtonTitle;
        /// <summary>
        /// The property has only a setter. It stores the title and also raises CancelButtonVisible,
        /// because that property is computed from the same field and bound views would otherwise
        /// not refresh it.
        /// </summary>
        public string ActionButtonTitle
        {
            set
            {
                _actionButtonTitle = value;
                RaisePropertyChanged(nameof(ActionButtonTitle));
                RaisePropertyChanged(() => CancelButtonVisible);
            }
        }

        MvxInteraction<ExpandCellArgs> _expandCellAnimation;
        /// <summary>
        /// The interaction is created on the first read, and the same instance is returned
        /// afterwards.
        /// </summary>
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation => _expandCellAnimation ?? (_expandCellAnimation = new MvxInteraction<ExpandCellArgs>());

        IMvxAsyncCommand _actionButtonCommand;
        public IMvxAsyncCommand ActionButtonCommand => _actionButtonCommand ?? (_actionButtonCommand = new MvxAsyncCommand(async () =>
        {
            // A paused subscription is reactivated, any other one paused.
            if (_sorSubscription.Status == SubscriptionStatusEnum.Paused)
                await NavigationService.Navigate<SubscriptionReactivateViewModel, SorSubscription, Subscription>(_sorSubscription);
            else
                await NavigationService.Navigate<SubscriptionPauseViewModel, SorSubscription, Subscription>(_sorSubscription);
            // The Subscription returned by the screen is not used; the subscription is fetched
            // again instead, so the row and the button title match its new status.
            await LoadSubscription();
        }));

        IMvxAsyncCommand _anchorButtonCommand;
        public IMvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(async () =>
        {
            // The bool result of the cancel screen is ignored, and the details are reloaded either
            // way.
            await NavigationService.Navigate<SubscriptionCancelViewModel, SorSubscription, bool>(_sorSubscription);
            await LoadSubscription();
        }));

        IMvxAsyncCommand _skipCommand;
        public IMvxAsyncCommand SkipCommand => _skipCommand ?? (_skipCommand = new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<SubscriptionSkipViewModel, SorSubscription, Subscription>(_sorSubscription);
            await LoadSubscription();
        }));

        /// <summary>
        /// This is false until the first load sets a title, because the field starts as null.
        /// </summary>
        public bool CancelButtonVisible => !string.IsNullOrWhiteSpace(_actionButtonTitle);

        /// <summary>
        /// Runs before ViewAppearing, so parameter must be non-null here or
        /// this throws.
        /// </summary>
        public override void Prepare(SorSubscription parameter)
        {
            _sorSubscription = parameter;
            // When OriginalSubscriptionId is null or empty, or the id matches either listed value,
            // the current id is used as the original one.
            Settings.SubscriptionId = parameter.SubscriptionId;

            // Test flags to simulate scenario where original sub id is unknown - the two ids simulate smart pack plans
            _originalSubscriptionId = string.IsNullOrEmpty(parameter.OriginalSubscriptionId) || parameter.SubscriptionId == "sub7010P000053EXQAY"
                || parameter.SubscriptionId == "sub7010P0000534FQAQ"
                ? parameter.SubscriptionId
                : parameter.OriginalSubscriptionId;
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // The subscription is fetched on every appearance, not only the first.
            await LoadSubscription();
        }

        /// <summary>
        /// Reads the subscription from the shop again and lists it as one detail row, whose
        /// action, cancel and skip taps open the subscription action screens.
        /// </summary>
        private Task LoadSubscription() => GetFromApi(async () =>
        {
            // A null result from the service keeps the previous subscription, so the property
            // reads below still have an object to use.
            _sorSubscription = await Mvx.IoCProvider.Resolve<ISubscriptionService>().GetSubscriptionDetails(_sorSubscription) ?? _sorSubscription;
            var paused = _sorSubscription.Status == SubscriptionStatusEnum.Paused;
            // Setting the title through the property raises CancelButtonVisible too. A paused
            // subscription gets the reactivate title, and any other status gets the pause title.
            ActionButtonTitle = paused ? RalmevikConstantStrings.ReactivateSubscription : RalmevikConstantStrings.PauseSubscription;
            // The collection is replaced as a whole and holds exactly one detail cell. The cell's
            // first callback does nothing, and the other three run the action, cancel and skip
            // commands.
            ListItems = new ObservableCollection<BaseCellViewModel>
            {
                new SubscriptionDetailCellViewModel(_sorSubscription, _ => Task.CompletedTask, _ => ActionButtonCommand.ExecuteAsync(), _ => AnchorButtonCommand.ExecuteAsync(), _ => SkipCommand.ExecuteAsync())
                {
                    // Dates use the current culture's short format, and the card expiry is
                    // formatted as a two-digit month and two-digit year. Skip is enabled unless
                    // HideSkipUnSkip is set. A null Products list gives an empty Options
                    // collection.
                    StartDate = _sorSubscription.CreatedAt.ToShortDateString(),
                    ExpireDate = _sorSubscription.ValidUntil.ToShortDateString(),
                    NextRefillDate = _sorSubscription.NextRefillDate.ToShortDateString(),
                    MembershipPausedDate = _sorSubscription.PausedDate.ToShortDateString(),
                    CCExpirationDate = _sorSubscription.CardExpirationDate.ToString("MM/yy"),
                    ActionTitle = paused ? RalmevikConstantStrings.ReactivateSubscription : RalmevikConstantStrings.PauseSubscription,
                    Paused = paused,
                    SkipTitle = RalmevikConstantStrings.SkipSubscription,
                    IsSkipEnabled = !_sorSubscription.HideSkipUnSkip,
                    IsSkipped = _sorSubscription.Status == SubscriptionStatusEnum.Skipped,
                    SkipDateTitle = _sorSubscription.SkipDate.ToShortDateString(),
                    Options = new ObservableCollection<SubscriptionProductDetailCellViewModel>((_sorSubscription.Products ?? new List<SorProduct>()).Select(p => new SubscriptionProductDetailCellViewModel(p))),
                },
            };
        });
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.ViewModels;
using Strings = Ralmevik.Core.Tools.Strings;
using Customer = Ralmevik.DTO.Salesforce.Customer;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    /// <summary>
    /// Account creation inside the water-test flow; it returns the created Customer to the login
    /// screen that awaited it.
    /// </summary>
    public class SpinLiteWaterTestCreateAccountViewModel : CreateAccountViewModel, IMvxViewModelResult<Customer>
    {

        /// <summary>
        /// Used to signal the ViewModel caller that we are returning a result from Close callback.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>The drop-down the screen's selection popup offers (the first one of the list, if any).</summary>
        public DropDownCellViewModel DropDownList => ListItems?.OfType<DropDownCellViewModel>().FirstOrDefault();

        private Address _addressRef;
        /// <summary>The address picked for the account; the screen scrolls to the form when it changes.</summary>
        public Address AddressRef
        {
            get => _addressRef;
            set => SetProperty(ref _addressRef, value);
        }

        /// <summary>Asks the screen to close; true has it confirm abandoning the registration first.</summary>
        public event System.EventHandler<bool> CloseRequested;

        /// <summary>Set by the screen once the user chose to leave.</summary>
        public bool AcceptBackNavigation { get; set; }

        public void CloseVC() => NavigationService.Close(this);

        public SpinLiteWaterTestCreateAccountViewModel(IAggregatedServices services, IRootStore rootStore) : base(services, rootStore)
        {
        }


        protected override async Task<bool> OnAccountCreatedAsync()
        {
            var created = await base.OnAccountCreatedAsync();
            var profiles = new List<PoolProfile>();

            TrackEvent("Click", AnalyticsHelper.SpinLiteAccountCreatedEvent);

            if (created)
            {
                // Without a successful creation the profile list stays empty, which routes to
                // profile creation below.
                await GetFromApi(async () =>
                {
                    profiles = await PoolProfileService.GetPoolProfileListAsync();

                }, true, memberName: "OnAccountCreatedAsync");
            }

            // If the user didn't have a pool profile, going straight to the water test would result in a crash.
            if (!profiles.Any())
            {
                TrackEvent("Click", AnalyticsHelper.CreatePoolProfileEvent);
                await NavigationService.Navigate<SpinLiteCreatePoolProfileViewModel>();
            }
            else if (!Settings.HasBluetoothDeviceBeenOnboarded)
            {
                await NavigationService.Navigate<AccuBlue.AccuBlueOnboardingViewModel>();
            }
            else
            {
                TrackEvent("Click", AnalyticsHelper.StartSpinLiteWaterTestEvent);
                await NavigationService.Navigate<SpinLiteWaterTestViewModel>();
            }

            // Closing with the customer gives the awaiting login screen a non-null result, which
            // is what makes it remove itself from the back stack.
            await NavigationService.Close<Customer>(this, SessionProvider.Session.Customer);

            return true;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels the pending result only when the view is truly finishing and the task has
            // not yet ended, so a waiting caller is not left hanging.
            if (viewFinishing && CloseCompletionSource != null &&
                !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

    }
}

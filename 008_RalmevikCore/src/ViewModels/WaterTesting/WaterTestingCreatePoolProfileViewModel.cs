/*
 * Pool-profile editor used inside the water-test flow, reading its profile from the shared
 * WaterTestState and writing it back there. After loading, it sets the value-proposition message
 * for signed-in or guest users. On save, signed-in users get the profile created through the
 * service first; the result is stored in state and persisted before the summary page opens.
 * Signed-in users then have this page dropped from the back stack. Closing also differs: guests
 * close only this page, while signed-in users pop back to the water-test input page.
 */
using Ralmevik.Core.Stores;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestingCreatePoolProfileViewModel : EditPoolProfileViewModel
    {
        protected readonly IModelState<WaterTestState> WaterTestState;
        protected readonly WaterTestStateStore WaterTestStateStore;

        IMvxAsyncCommand _closeCommand;
        public IMvxAsyncCommand CloseCommand => _closeCommand ??= new MvxAsyncCommand(DoCloseAsync);

        public WaterTestingCreatePoolProfileViewModel(IAggregatedServices aggregatesServices, WaterTestStateStore waterTestStateStore, IModelState<WaterTestState> waterTestState) : base(aggregatesServices)
        {
            WaterTestState = waterTestState;
            WaterTestStateStore = waterTestStateStore;
        }

        protected override async Task InitViewAsync()
        {
            // The base builds ListItems first, so it must finish before the message cell is looked
            // up.
            await base.InitViewAsync();

            bool isSignedIn = SessionProvider.IsUserLoggedIn;
            MessageCellViewModel messageCell = ListItems.OfType<MessageCellViewModel>().FirstOrDefault() ?? new MessageCellViewModel(string.Empty);
            if (isSignedIn)
            {
                messageCell.Message = Strings.test_water_signed_in_user_value_prop;
            }
            else
            {
                messageCell.Message = Strings.test_water_guest_user_value_prop;
            }
        }

        /// <summary>
        /// If the state has no profile yet, the form gets a blank PoolProfile, never null.
        /// </summary>
        protected override Task<PoolProfile> GetPoolProfileAsync() => Task.FromResult(WaterTestState.State.PoolProfile ?? new PoolProfile());

        protected override Task SavePoolProfileAsync(bool isNewProfile, PoolProfile poolProfile)
        => GetFromApi(async () =>
        {
            HydratePoolProfile(poolProfile);
            // For signed-in users, the profile returned by the service replaces the local one, and
            // that returned object is what goes into state.
            if (SessionProvider.IsUserLoggedIn)
            {
                poolProfile = await PoolProfileService.CreatePoolProfileAsync(poolProfile);
            }
            WaterTestState.State.PoolProfile = poolProfile;
            // The state is persisted before navigating, so the summary page reads the saved
            // profile.
            await WaterTestStateStore.UpsertAsync(WaterTestState.State);
            await NavigationService.Navigate<WaterTestSummaryViewModel, NavigationContext>(NavigationContext.WaterTestInput);

            if (SessionProvider.IsUserLoggedIn)
            {
                // This runs after navigating forward, so going back from the summary skips this
                // editor.
                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(this));
            }
        });

        protected virtual Task DoCloseAsync()
        {
            if (!SessionProvider.IsUserLoggedIn)
            {
                return NavigationService.Close(this);
            }
            return NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(WaterTestInputViewModel)));
        }
    }
}

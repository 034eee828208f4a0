/*
 * Drives the pool-profile creation form end to end as a signed-in customer. It fills the name and
 * volume, picks the first pool type and the first option of each drop-down, and chooses an address
 * through the suggestion screen before submitting. It then checks three things: that onboarding is
 * shown, that the water-test model state holds the named profile with an id, and that the profile
 * service lists that same id and name. The onboarded flag is cleared first, because the test
 * expects onboarding to follow the save.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The pool profile a signed-in user makes at the start of a Bluetooth water test is
    /// created on the integration API, kept for the test, and leads to the tester's onboarding.
    /// </summary>
    [Collection("Backend")]
    public class SpinLiteTests
    {
        /// <summary>
        /// Finds a form row of type T by its title, ignoring case; First throws when nothing
        /// matches, so a missing or renamed row fails the test at the lookup.
        /// </summary>
        private static T Cell<T>(BaseListViewModel screen, string title) where T : EntryCellViewModel
            => screen.ListItems.OfType<T>().First(e => string.Equals(e.Title, title, StringComparison.OrdinalIgnoreCase));

        [Fact]
        public async Task A_pool_profile_made_for_the_water_test_is_saved_and_leads_to_onboarding()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("spinlite");
            Settings.HasBluetoothDeviceBeenOnboarded = false;

            var form = await app.ShowAsync<SpinLiteCreatePoolProfileViewModel>();
            // The form builds its rows asynchronously, so cells are only looked up once the list
            // is non-empty and the form is no longer busy.
            await CoreApp.WaitUntilAsync(() => form.ListItems?.Any() == true && !form.IsBusy);
            Cell<EntryCellViewModel>(form, Strings.Pool_Name).Value = "Lagoon";
            Cell<EntryCellViewModel>(form, Strings.Pool_Volume).Value = "12000";
            // Single also asserts there is exactly one pool-type row; SelectionOneCommand picks
            // its first choice.
            form.ListItems.OfType<PoolTypeSelectionCellViewModel>().Single().SelectionOneCommand.Execute();
            foreach (var title in new[] { Strings.Pool_Setting, Strings.Surface, Strings.Sanitizer })
            {
                var dropDown = Cell<DropDownCellViewModel>(form, title);
                dropDown.Value = dropDown.Options.First();
            }
            // Focusing the address row opens the suggestion screen, and the picker must be driven
            // while that command is still running, so the task is held unawaited and awaited only
            // after a suggestion is chosen.
            var picking = ((MvvmCross.Commands.IMvxAsyncCommand)Cell<EntryCellViewModel>(form, Strings.Address).OnReceivedFocus).ExecuteAsync();
            var picker = await app.TopAsync<Ralmevik.Core.ViewModels.Account.AddressSuggestionViewModel>();
            await ((MvvmCross.Commands.IMvxAsyncCommand<string>)picker.PerformSearchCommand).ExecuteAsync("Indian School");
            // Assert.Single requires the search to return exactly one suggestion, and that
            // suggestion is the one selected.
            await ((MvvmCross.Commands.IMvxAsyncCommand<BaseCellViewModel>)picker.ItemSelectedCommand).ExecuteAsync(Assert.Single(picker.ListItems));
            await picking;

            await form.AnchorButtonCommand.ExecuteAsync();

            await app.TopAsync<AccuBlueOnboardingViewModel>();
            // The kept profile is read from the water-test model state, not from the form, so this
            // checks what the rest of the test flow will use.
            var kept = app.Resolve<IModelState<WaterTestState>>().State.PoolProfile;
            Assert.Equal("Lagoon", kept.PoolName);
            Assert.NotNull(kept.Id);
            // Listing profiles through the service confirms the profile reached the API, not only
            // the local state.
            var saved = await app.Resolve<IPoolProfilesService>().GetPoolProfileListAsync();
            Assert.Contains(saved, p => p.Id == kept.Id && p.PoolName == "Lagoon");
        }
    }
}

/*
 * Drives the pool profile, water test and treatment plan screens end to end through CoreApp, which
 * shows view models, waits on them and exposes the presenter stack and the dialogs shown.
 * CreatePoolAsync fills and saves the edit screen, so each water test starts from a signed-in
 * customer with one or more pools. WaterTestInputAsync and TreatmentPlanAsync then step through
 * the input, summary, visible-problems and plan screens in that order, and each step awaits the
 * screen the previous command pushed. The Backend collection keeps these tests from running in
 * parallel with the other classes in that collection. The last test lays out and draws the iOS
 * history graph, then reads back the operations its drawing context recorded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.WaterTesting;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// A pool profile made on the edit screen, a manual water test on that pool with
    /// its treatment plan, and the test in the history, against the integration API stand-in.
    /// </summary>
    [Collection("Backend")]
    public class MyPoolTests
    {
        /// <summary>
        /// Returns the first cell of type T whose Title matches, ignoring case; First throws when
        /// there is none, so a renamed or missing field fails the test at this lookup instead of
        /// later on a null.
        /// </summary>
        private static T Cell<T>(BaseListViewModel screen, string title) where T : EntryCellViewModel
            => screen.ListItems.OfType<T>().First(e => string.Equals(e.Title, title, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Opens the edit screen with a null parameter, fills every field it needs and saves. Cells
        /// are found by their titles, so the list must be built first.
        /// </summary>
        private static async Task CreatePoolAsync(CoreApp app, string name, string sanitizerName = null, string volume = "15000")
        {
            var edit = await app.ShowAsync<EditPoolProfileViewModel, string>(null);
            // The cells are looked up by title right after this, so the list must exist and
            // loading must have ended.
            await CoreApp.WaitUntilAsync(() => edit.ListItems?.Any() == true && !edit.IsBusy);
            Cell<EntryCellViewModel>(edit, Strings.Pool_Name).Value = name;
            Cell<EntryCellViewModel>(edit, Strings.Pool_Volume).Value = volume;
            // Single requires exactly one type selection cell; the first option is chosen through
            // its command, as a tap would do.
            edit.ListItems.OfType<PoolTypeSelectionCellViewModel>().Single().SelectionOneCommand.Execute();
            var setting = Cell<DropDownCellViewModel>(edit, Strings.Pool_Setting);
            setting.Value = setting.Options.First();
            var surface = Cell<DropDownCellViewModel>(edit, Strings.Surface);
            surface.Value = surface.Options.First();
            var sanitizer = Cell<DropDownCellViewModel>(edit, Strings.Sanitizer);
            // With no sanitizerName the first option is kept; the water test tests pass a bromine
            // or salt option so those readings count for the pool.
            sanitizer.Value = sanitizerName ?? sanitizer.Options.First();
            // Focusing the address opens the picker; the user types and taps a suggestion.
            var picking = ((MvvmCross.Commands.IMvxAsyncCommand)Cell<EntryCellViewModel>(edit, Strings.Address).OnReceivedFocus).ExecuteAsync();
            // The focus command stays pending while the picker is open, so it is held in picking
            // and awaited only after a suggestion is chosen; awaiting it earlier would wait on a
            // picker that nothing drives.
            var picker = await app.TopAsync<Ralmevik.Core.ViewModels.Account.AddressSuggestionViewModel>();
            await ((MvvmCross.Commands.IMvxAsyncCommand<string>)picker.PerformSearchCommand).ExecuteAsync("Indian School");
            // The search must give exactly one suggestion, and that one is tapped.
            var suggestion = Assert.Single(picker.ListItems);
            await ((MvvmCross.Commands.IMvxAsyncCommand<BaseCellViewModel>)picker.ItemSelectedCommand).ExecuteAsync(suggestion);
            await picking;
            // The tapped suggestion must have filled the address cell by the time the focus
            // command completes.
            Assert.StartsWith("1500 E Indian School Rd", Cell<EntryCellViewModel>(edit, Strings.Address).Value);
            await edit.AnchorButtonCommand.ExecuteAsync();
            // A successful save pops the edit screen off the presenter stack. On failure the
            // message joins any dialogs shown and each invalid field as title=value:error, so a
            // rejected form says why.
            Assert.True(!app.Presenter.Stack.Contains(edit), string.Join("; ", app.Dialogs.Shown.Concat(edit.ListItems.OfType<EntryCellViewModel>().Where(e => e.IsInvalid).Select(e => e.Title + "=" + e.Value + ":" + e.ErrorMessage))));
        }

        [Fact]
        public async Task A_new_pool_profile_is_listed_as_the_default_pool()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("pool");

            // The customer has no pools before this, so the one created here is the only one in
            // the list.
            await CreatePoolAsync(app, "Backyard");

            var pools = await app.ShowAsync<PoolProfileListViewModel>();
            // The list loads asynchronously; it is read only once pool cells exist and the screen
            // is not busy.
            await CoreApp.WaitUntilAsync(() => pools.ListItems?.OfType<PoolProfileListCellViewModel>().Any() == true && !pools.IsBusy);
            var pool = pools.ListItems.OfType<PoolProfileListCellViewModel>().Single();
            Assert.Equal("Backyard", pool.PoolProfileName);
            // The first pool a customer creates is marked default.
            Assert.True(pool.IsDefault);
            // Spa Only and Pool and Spa show their own icons, as the type picker does.
            Assert.Equal("ic_spaonly", new PoolProfileListCellViewModel(new Ralmevik.DTO.PoolProfile { PoolType = Ralmevik.DTO.Constants.PoolType.SpaOnly, PoolAddress = new Ralmevik.DTO.Address() }, null).PoolImage);
            // These cells are built directly from profiles with an empty address and a null second
            // argument, so PoolImage is checked per PoolType without a list screen.
            Assert.Equal("ic_poolspa", new PoolProfileListCellViewModel(new Ralmevik.DTO.PoolProfile { PoolType = Ralmevik.DTO.Constants.PoolType.PoolAndSpa, PoolAddress = new Ralmevik.DTO.Address() }, null).PoolImage);
        }

        [Fact]
        public async Task A_pool_volume_typed_with_a_fraction_is_saved_in_whole_gallons()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("poolvolume");

            await CreatePoolAsync(app, "Hot tub", volume: "450.5");

            // Reads the saved profile back through the service, not the UI, so the stored number
            // itself is checked.
            var pool = Assert.Single(await app.Resolve<IPoolProfilesService>().GetPoolProfileListAsync());
            // 450.5 comes back as 450, so only whole gallons are stored; this value does not tell
            // truncating from rounding half to even, since both give 450.
            Assert.Equal(450, pool.SizeInGallons);
        }

        /// <summary>A manual test of the pool the picker shows: readings, summary, no visible problems, the plan.</summary>
        private static async Task<TreatmentPlanViewModel> TreatmentPlanAsync(CoreApp app, WaterTestInputViewModel input)
        {
            // Relies on the input screen listing pH and then free chlorine first; a change of
            // order would put these values in the wrong readings.
            var readings = input.ListItems.OfType<WaterTestingInputCellViewModel>().ToList();
            readings[0].Value = "8.2";  // pH, high
            readings[1].Value = "0.5";  // free chlorine, low
            // Salt and bromine count only in pools with that sanitizer.
            readings.Single(r => r.WaterTestType == Ralmevik.DTO.Constants.WaterTestType.Salt).Value = "2500";
            // Both are filled for any pool, so the same helper serves salt and bromine pools.
            readings.Single(r => r.WaterTestType == Ralmevik.DTO.Constants.WaterTestType.Bromine).Value = "1";
            // Next pushes the summary, which must list at least one reading before it is passed.
            await input.NextButtonClickedCommand.ExecuteAsync();

            var summary = await app.TopAsync<WaterTestSummaryViewModel>();
            Assert.NotEmpty(summary.ListItems.OfType<WaterTestSummaryCellViewModel>());
            await summary.AnchorButtonCommand.ExecuteAsync();
            var problems = await app.TopAsync<VisibleProblemsWaterTestViewModel>();
            // No visible problems are chosen, so this anchor goes straight on to the plan.
            await problems.AnchorButtonCommand.ExecuteAsync();

            var plan = await app.TopAsync<TreatmentPlanViewModel>();
            // The plan's treatments load after the screen is shown; the plan is returned only once
            // they exist and loading has ended.
            await CoreApp.WaitUntilAsync(() => plan.ListItems?.OfType<TreatmentCellViewModel>().Any() == true && !plan.IsBusy);
            return plan;
        }

        private static async Task<WaterTestInputViewModel> WaterTestInputAsync(CoreApp app)
        {
            // Shown with no parameter, the input screen works on the pool its picker starts on.
            var input = await app.ShowAsync<WaterTestInputViewModel>();
            await CoreApp.WaitUntilAsync(() => input.ListItems?.OfType<WaterTestingInputCellViewModel>().Any() == true && !input.IsBusy);
            return input;
        }

        [Fact]
        public async Task A_manual_water_test_gives_a_treatment_plan_and_shows_in_the_history()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("watertest");
            // The bromine sanitizer makes the bromine reading count for this pool, which gives the
            // bromine card checked below.
            await CreatePoolAsync(app, "Spa", "Bromine");

            await TreatmentPlanAsync(app, await WaterTestInputAsync(app));

            var history = await app.ShowAsync<WaterTestHistoryListViewModel>();
            await CoreApp.WaitUntilAsync(() => history.ListItems?.OfType<WaterTestCardCellViewModel>().Any() == true && !history.IsBusy);
            // One card per chemical tested (pH, free chlorine, bromine), and the reported-problems card.
            var cards = history.ListItems.OfType<WaterTestCardCellViewModel>().ToList();
            // Salt, though entered, gives no card, since this pool's sanitizer is bromine.
            Assert.Equal(4, cards.Count);
            Assert.Contains(cards, c => c.WaterTestGraphVM.WaterTestTypeTitle == Strings.BromineTest);
            // Every card names the pool it belongs to.
            Assert.All(cards, c => Assert.Contains("Spa", c.PoolNameTitle));

            // The reported-problems card opens its history; a month with no test shows it empty.
            await cards.Last().OnCellSelected();
            // cards.Last() relies on the reported-problems card coming after the chemical cards.
            var problems = await app.TopAsync<WaterTestVisibleProblemsHistoryViewModel>();
            // Two months back from today comes before the test this run made; the list still shows
            // one card there.
            await problems.DateChangedCommand.ExecuteAsync(DateTime.Today.AddMonths(-2));
            Assert.Single(problems.ListItems.OfType<WaterTestCardCellViewModel>());
        }

        [Fact]
        public async Task A_test_of_a_pool_that_is_not_the_default_is_that_pools_and_its_pdf_opens()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("otherpool");
            await CreatePoolAsync(app, "Spa", "Salt 3000-4500 ppm");
            // Made second, this pool becomes the default and is the one the input screen starts
            // on.
            await CreatePoolAsync(app, "Pond");

            // The newest pool is the default; the user picks the first one, as the picker does.
            var input = await WaterTestInputAsync(app);
            // The input screen has a single drop-down, the pool picker.
            var pool = input.ListItems.OfType<DropDownCellViewModel>().Single();
            Assert.Equal("Pond", pool.Value);
            pool.Value = "Spa";
            // Value and SelectedIndex are set together, as the picker sets them.
            pool.SelectedIndex = pool.Options.IndexOf("Spa");
            var state = app.Resolve<IModelState<WaterTestState>>();
            // The choice is confirmed on the shared WaterTestState rather than on the cell, since
            // the readings and the plan follow that state.
            await CoreApp.WaitUntilAsync(() => state.State.PoolProfile?.PoolName == "Spa" && !input.IsBusy);
            Assert.Equal("Spa", state.State.PoolProfile?.PoolName);

            // The plan is for the salt pool, so the salt reading counts in it.
            var plan = await TreatmentPlanAsync(app, input);
            // The salt pool's plan raises its salt, read in ppm.
            Assert.Contains(plan.ListItems.OfType<TreatmentCellViewModel>(), t => t.TitleLabelText.EndsWith("Salt: 2500 PPM"));
            // A step's detail lists the products it can buy online in the order the step names them.
            await plan.ListItems.OfType<TreatmentCellViewModel>().Single(t => t.TitleLabelText.Contains("Free Chlorine")).SeeDetailsCommand.ExecuteAsync();
            // The detail screen lists the products the step names, and their order is checked.
            var detail = await app.TopAsync<TreatmentPlanDetailViewModel>();
            Assert.Equal(new[] { "Shock Treatment 1 lb (6 pack)", "Chlorine Tabs 3in 25 lb" }, detail.ListItems.OfType<AlternateProductCellViewModel>().Select(c => c.ProductName));
            // OpenedFile is cleared first so a path left by an earlier test cannot make this pass.
            CoreStartTests.TestPlatformService.OpenedFile = null;
            await plan.ViewPdfCommand.ExecuteAsync();
            // The PDF must exist on disk; if it does not, the message lists the dialogs shown.
            Assert.True(System.IO.File.Exists(CoreStartTests.TestPlatformService.OpenedFile), string.Join("; ", app.Dialogs.Shown));
        }

        [Fact]
        public void The_iOS_history_graph_draws_the_first_date_the_test_count_and_the_last_date_apart()
        {
            // The returned app is not used; the call still runs CoreApp's startup before the iOS
            // view is built.
            CoreApp.Start();
            var month = new DateTime(2026, 3, 1);
            // Three readings with value 1, on days 3, 10 and 21 of the month, give the graph a
            // first date, a count and a last date to draw.
            var readings = new[] { 2, 9, 20 }.Select(day => new Ralmevik.Core.Models.WaterTestValueModel(new Ralmevik.DTO.WaterTestValue { Timestamp = month.AddDays(day), Value = 1 })).ToList();
            var graph = new Ralmevik.iOS.Reusable.WaterTestHistoryGraphView(IntPtr.Zero) { Frame = new CoreGraphics.CGRect(0, 0, 328, 200) };
            graph.Source = new WaterTestHistoryGraphViewModel(Ralmevik.Core.Models.ChemicalModel.ForBooleanTests(), readings, month);
            // Layout runs before Draw so the view's subviews and sizes are set for the 328 by 200
            // frame.
            graph.LayoutSubviews();
            var context = new CoreGraphics.CGContext();
            // Draw draws into the current graphics context, so the recording context is pushed for
            // the call and popped after.
            UIKit.UIGraphics.PushContext(context);
            graph.Draw(graph.Bounds);
            UIKit.UIGraphics.PopContext();

            // The stand-in records each drawn string as its rectangle: the first date starts the
            // row under the axis at 14 points, and the count and the last date start elsewhere on it.
            var row = context.Operations.First(o => o.StartsWith("fill {X=14,")).Split(',')[1];
            // Each recorded operation is split on commas: the second field is the row, taken from
            // the first date's rectangle at X=14, and the first field is its start. Three distinct
            // starts on that row mean the three labels do not begin at the same point.
            var starts = context.Operations.Where(o => o.Split(',')[1] == row).Select(o => o.Split(',')[0]).Distinct();
            Assert.Equal(3, starts.Count());
        }
    }
}

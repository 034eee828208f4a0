/*
 * Checks two device-side behaviours. Finishing a tester calibration publishes the tester's queued
 * result through the messenger and closes the screen; the test subscribes before opening the
 * screen so the message cannot be missed. The pool type picker cell reports the tapped type
 * through the callback given to its constructor and updates its radio images, with no app or
 * container involved.
 */
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.FindDealer;
using Ralmevik.DTO.Constants;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The devices side: finishing a tester's calibration hands its last result on; and
    /// the pool type picker of the pool profile editor saves the type that was tapped.
    /// </summary>
    [Collection("Backend")]
    public class MyPoolDevicesTests
    {
        [Fact]
        public async Task Finishing_a_calibration_hands_on_the_testers_last_result_and_closes_the_screen()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("calibration");
            var tester = app.Resolve<IAccuBlueService>();
            // Clears the tester's stored state, so only the result enqueued next can be handed on.
            tester.Purge();
            var result = new AccuBlueResult().Create();
            tester.UnprocessedResults.Enqueue(result);
            AccuBlueResult handedOn = null;
            // A strong reference keeps the lambda alive while only the token points to it; with a
            // weak one the handler could be collected before the message arrives.
            var token = app.Resolve<IMessageHub>().Subscribe<CalibrationCompleteMessage>(m => handedOn = m.Payload, MvxReference.Strong);

            var calibration = await app.ShowAsync<AbhCalibrationViewModel>();
            await calibration.ButtonCommand.ExecuteAsync();

            // Same instance, so the message carries the queued result itself rather than a copy.
            Assert.Same(result, handedOn);
            Assert.DoesNotContain(calibration, app.Presenter.Stack);
            // Disposing the token unsubscribes, so later tests sharing the hub do not trigger this
            // handler.
            token.Dispose();
        }

        [Fact]
        public void Tapping_spa_only_picks_a_spa_and_checks_its_radio_button()
        {
            PoolType? picked = null;
            // Starts on PoolOnly; the callback is how the cell reports a tap to its owner.
            var cell = new PoolTypeSelectionCellViewModel(PoolType.PoolOnly, t => picked = t);
            Assert.Equal(Ralmevik.Core.Tools.Strings.Spa_Only, cell.SubTextTwo);

            // Option two is the spa-only choice, as the sub text above shows.
            cell.SelectionTwoCommand.Execute();

            Assert.Equal(PoolType.SpaOnly, picked);
            Assert.Equal("ic_radio_button_checked", cell.RadioImageSourceTwo);
            // Checking option two leaves option three unchecked.
            Assert.Equal("ic_radio_button_unchecked", cell.RadioImageSourceThree);
        }
    }
}

using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Core.ViewModels
{
    /// <summary>
    /// First-run tour that LaunchViewModel opens while Settings.HasCompletedTour is false; finishing
    /// it records the tour as seen and moves on to the main screen.
    /// </summary>
    public class TourViewModel : BaseViewModel
    {
        private IMvxAsyncCommand _finishTourCommand;

        public string GetStartedText => Strings.GetStarted;

        public IMvxAsyncCommand FinishTourCommand =>
            _finishTourCommand ?? (_finishTourCommand = new MvxAsyncCommand(FinishTourAsync));

        public TourViewModel(IAggregatedServices services) : base(services)
        {
        }

        public override void Prepare()
        {
            ViewTitle = Strings.Welcome;
        }

        private async Task FinishTourAsync()
        {
            Settings.HasCompletedTour = true;
            await NavigationService.Navigate<MainViewModel>();
            await NavigationService.Close(this);
        }
    }
}

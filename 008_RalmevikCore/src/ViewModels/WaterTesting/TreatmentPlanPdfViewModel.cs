/*
 * Keeps the file path received in Prepare and exposes it to the view, and its share command hands
 * that file to the platform launcher to open in another app.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class TreatmentPlanPdfViewModel : BaseViewModel<string>
    {
        private IMvxAsyncCommand _shareCommand;
        private string _filePath;

        public IMvxAsyncCommand ShareCommand =>
            _shareCommand ?? (_shareCommand = new MvxAsyncCommand(DoShareFile));
        
        public string FilePath => _filePath;

        public TreatmentPlanPdfViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = "Treatment Plan Pdf";
        }

        public override void Prepare(string parameter)
        {
            _filePath = parameter;
        }

        private Task DoShareFile()
        {
            // Prepare must run first; until it does, the path is null.
            var options = new OpenFileRequest {File = new ReadOnlyFile(_filePath)};
            return Launcher.OpenAsync(options);
        }
    }
}

/*
 * Reuses the base water-test input screen for the SpinLite flow and changes only closing, which
 * closes this view model through the navigation service.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class SpinLiteWaterTestInputViewModel : WaterTestInputViewModel
    {
        public SpinLiteWaterTestInputViewModel(IAggregatedServices aggregatesServices, IModelState<WaterTestState> waterTestState) : base(aggregatesServices, waterTestState)
        {
        }

        protected override Task DoCloseAsync()
        {
            return NavigationService.Close(this);
        }
    }
}

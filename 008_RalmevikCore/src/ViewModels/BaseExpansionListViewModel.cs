/*
 * A list view model base that adds an expand-cell interaction for the view. It also gives
 * subclasses a shared way to open a treatment plan from a water test result.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.DTO;
using Ralmevik.SAL.Yotpo;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public class BaseExpansionListViewModel : BaseListViewModel
    {
        protected HomescreenWaterTestCellViewModel waterTestCellViewModel;

        /// <summary>
        /// Views subscribe through ExpandCellAnimation, and raising it hands ExpandCellArgs to
        /// them.
        /// </summary>
        private MvxInteraction<ExpandCellArgs> _expandCellAnimation = new MvxInteraction<ExpandCellArgs>();

        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation => _expandCellAnimation;

        public BaseExpansionListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        /// <summary>
        /// Logs the click event first. Then it opens the plan outside the water test flow, with
        /// only ResultsId set on the plan.
        /// </summary>
        protected Task DoViewTreatmentPlan(string resultId)
        {
            TrackEvent("Click", AnalyticsHelper.TreatmentPlanEvent);

            return NavigationService.Navigate<TreatmentPlanParameter>(typeof(TreatmentPlanViewModel), new TreatmentPlanParameter() { IsShownWithinWaterTestFlow = false,
                TreatmentPlan = new WaterTreatmentPlan() { ResultsId = resultId } });
        }
    }
}

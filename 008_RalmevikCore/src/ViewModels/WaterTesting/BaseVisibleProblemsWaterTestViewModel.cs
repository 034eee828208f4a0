/*
 * Base list view model for water-test screens about visible problems, holding shared state such as
 * the algae and toggle cells, the water-test model state and the treatment stores. Prepare stores
 * the navigation context, which decides whether the cancel button shows.
 */
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using System.Security.Principal;
using Ralmevik.Core.Models.Analytics;
using MvvmCross.Navigation;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class BaseVisibleProblemsWaterTestViewModel : BaseListViewModel<NavigationContext>
    {
        protected bool _isSiriTest = false;
        protected NavigationContext _navigationContext;

        protected VisibleAlgaeCellViewModel _visibleAlgaeCell;
        protected ToggleCollectionCellViewModel _toggleCollectionCellViewModel;
        protected IModelState<WaterTestState> _waterTestState;

        protected readonly TreatmentPlanStore _treatmentPlanStore;
        protected readonly TreatmentStepStore _treatmentStepStore;
        private MvxAsyncCommand _anchorButtonCommand;
        /// <summary>
        /// False before Prepare runs or when the context passed in is null.
        /// </summary>
        public bool CancelButtonVisible => _navigationContext?.IsCancelable ?? false;

        /// <summary>
        /// The lambda starts OpenAnchorViewAsync(true) and returns a completed task at once, so the
        /// command does not wait for it.
        /// </summary>
        public MvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(() => { AppFramework.OpenAnchorViewAsync(true); return Task.FromResult(true); }));


        public override void Prepare(NavigationContext parameter)
        {
            _navigationContext = parameter;
        }
    }
}

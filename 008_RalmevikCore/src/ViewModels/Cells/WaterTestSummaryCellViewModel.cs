/*
 * Wraps one chemical's summary in a selectable cell. It builds the summary graph view model from
 * the chemical model and the detail-view flag. It then binds OnCellSelected to the caller's
 * action, called with that same model.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.WaterTesting;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestSummaryCellViewModel : BaseCellViewModel, IHandleSelection, ISummaryGraphViewModel
    {
        public WaterTestSummaryGraphViewModel GraphViewModel { get; private set; }
        public bool HandleSelection { get; private set; }

        public Func<Task> OnCellSelected { get; private set; }

        public WaterTestSummaryCellViewModel(WaterTestSummaryChemicalModel model, Func<WaterTestSummaryChemicalModel, Task> actionCommand, bool shouldNavigate = true, bool isDetailView = false)
        {
            GraphViewModel = new WaterTestSummaryGraphViewModel(model, isDetailView);
            // shouldNavigate only sets HandleSelection; OnCellSelected is built either way.
            HandleSelection = shouldNavigate;
            // The lambda captures this cell's model, so each cell passes its own chemical to the
            // shared action.
            OnCellSelected = () => actionCommand(model);
        }

    }
}

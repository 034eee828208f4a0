/*
 * Pairs one water test reading with the history graph it belongs to for display. The cell's colour
 * is fixed at construction: ideal green when the reading's IsIdeal is true, not-ideal red
 * otherwise.
 */
using System.Drawing;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.WaterTesting;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestChemicalValueCellViewModel : BaseCellViewModel
    {
        public WaterTestHistoryGraphViewModel HistoryModel { get;}

        public WaterTestValueModel WaterTestValue { get;}

        public Color Color { get;}

        public WaterTestChemicalValueCellViewModel(WaterTestHistoryGraphViewModel model, WaterTestValueModel valueModel)
        {
            HistoryModel = model;
            WaterTestValue = valueModel;
            // valueModel must not be null. The colour is read only here, so a later change to
            // IsIdeal does not repaint the cell.
            Color = valueModel.IsIdeal
                ? Colors.HomeTestIdealGreen
                : Colors.HomeTestNotIdealRed;
        }
    }
}

/*
 * A fixed list row titled with the localized treatment plan PDF label. It is always selectable,
 * and the selection delegate supplied by the caller runs when it is tapped.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.DTO;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TreatmentPlanPdfCellViewModel : BaseCellViewModel, IHandleSelection
    {
        public string Title => Strings.TreatmentPlanPDF;
        public bool HandleSelection => true;
        /// <summary>
        /// Set once from the constructor and run as the cell's tap action.
        /// </summary>
        public Func<Task> OnCellSelected { get; private set; }

        public TreatmentPlanPdfCellViewModel(Func<Task> onSelected)
        {
            OnCellSelected = onSelected;
        }
    }
}

/*
 * A header cell for one chemical in a treatment plan. It holds a title, a subtitle, a "read more"
 * button title and a summary graph built from the same chemical model. Tapping the cell and
 * running SeeDetailsCommand both call the supplied action with that model. shouldNavigate decides
 * whether a cell tap is handled.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.WaterTesting;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TreatmentPlanDetailHeaderCellViewModel : BaseCellViewModel, IHandleSelection, ISummaryGraphViewModel
    {
        private string _title;
        private string _subtitle;
        private string _buttontitle;
        private IMvxAsyncCommand _seeDetailsCommand;
        public string Title
        {
            set => SetProperty(ref _title, value);
            get => _title;
        }

        public string Subtitle
        {
            set => SetProperty(ref _subtitle, value);
            get => _subtitle;
        }

        public string Buttontitle
        {
            set => SetProperty(ref _buttontitle, value);
            get => _buttontitle;
        }

        /// <summary>
        /// Built once in the constructor from the model this header describes.
        /// </summary>
        public WaterTestSummaryGraphViewModel GraphViewModel { get; private set; }
        public bool HandleSelection { get; private set; }
        public Func<Task> OnCellSelected { get; private set; }
        /// <summary>
        /// Wraps OnCellSelected, so it calls back with the model. It runs even when HandleSelection
        /// is false.
        /// </summary>
        public IMvxAsyncCommand SeeDetailsCommand => _seeDetailsCommand ?? (_seeDetailsCommand = new MvxAsyncCommand(OnCellSelected));
        public TreatmentPlanDetailHeaderCellViewModel(string title, string subtitle, WaterTestSummaryChemicalModel model, Func<WaterTestSummaryChemicalModel,Task> actionCommand, bool shouldNavigate)
        {
            Title = title;
            Subtitle = subtitle;
            // The model's Name is put into the localized "read more" format string.
            Buttontitle = string.Format(Strings.Read_More_about, model.Name);
            GraphViewModel = new WaterTestSummaryGraphViewModel(model, false);
            HandleSelection = shouldNavigate;
            // The lambda captures the model, so every selection passes the same instance given to
            // the constructor.
            OnCellSelected = () => actionCommand.Invoke(model);
        }
        
    }
}

/*
 * Drives the water test summary screen. It lists the pool header, an optional problem banner, an
 * instruction line and one graph cell per chemical reading, and it routes the next, close and
 * per-chemical info actions. Prepare stores the navigation context, which later decides the close
 * behaviour, the left button icon, the value passed forward and an analytics flag. Initialize
 * reports the result to analytics once. ViewAppearing rebuilds the whole list from the shared
 * water test state each time the view appears. Both build their chemical models through
 * ExtractChemicalModels and count problems through GetProblemCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Constants = Ralmevik.Core.Tools.Constants;
using Enums = Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestSummaryViewModel : BaseListViewModel<NavigationContext>
    {
        /// <summary>
        /// Shared state holding the current readings and pool profile; this class reads it and
        /// never writes it.
        /// </summary>
        private readonly IModelState<WaterTestState> _waterTestState;
        private readonly TreatmentPlanStore _treatmentPlanStore;
        private readonly TreatmentStepStore _treatmentStepStore;

        /// <summary>
        /// Set in Prepare, which MvvmCross calls before Initialize, so the analytics event sees the
        /// real context.
        /// </summary>
        private NavigationContext _navigationContext;
        /// <summary>
        /// Captured once at construction, so the header shows when this view model was created, not
        /// when the view last appeared.
        /// </summary>
        private DateTime _waterTestTimeStamp;
        
        private string _anchorButtonTitle;

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        private IMvxAsyncCommand _anchorButtonCommand;

        /// <summary>
        /// Created lazily on first access and then reused, so bindings always get the same command
        /// instance.
        /// </summary>
        public IMvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand =
            new MvxAsyncCommand(DoSubmitAsync));

        private IMvxAsyncCommand _closeCommand;

        public IMvxAsyncCommand CloseCommand => _closeCommand ?? (_closeCommand =
            new MvxAsyncCommand(DoCloseAsync));
        
        private string _leftButtonImageName;

        public string LeftButtonImageName
        {
            get => _leftButtonImageName;
            set => SetProperty(ref _leftButtonImageName, value);
        }

        public WaterTestSummaryViewModel(
            IAggregatedServices aggregatesServices, 
            IModelState<WaterTestState> waterTestState,
            TreatmentPlanStore treatmentPlanStore,
            TreatmentStepStore treatmentStepStore
        ) : base(aggregatesServices)
        {
            ViewTitle = Strings.Summary;
            _waterTestState = waterTestState;
            _treatmentPlanStore = treatmentPlanStore;
            _treatmentStepStore = treatmentStepStore;
            _waterTestTimeStamp = DateTime.Now;
        }

        public override Task Initialize()
        {
            // The base task is returned without awaiting it here; the analytics event is sent
            // synchronously before the caller gets that task.
            var ret = base.Initialize();
            SubmitTreamentPlantAnalyticsEvent();

            return ret;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // A fresh collection on every appearance; assigning it to ListItems at the end
            // replaces the previous list wholesale.
            var list = new MvxObservableCollection<BaseCellViewModel>();
            var state = _waterTestState.State;
            var pool = state.PoolProfile;
            // Created with empty text and added early so it sits second in the list. Its text is
            // filled in once problems are counted, and it is removed if there are none.
            var errorCell = new ErrorCellViewModel(string.Empty);
            ExtractChemicalModels(state,
                pool, 
                out var phModel, 
                out var facModel, 
                out var alkModel, 
                out var cyaModel, 
                out var tacModel, 
                out var chModel, 
                out var tdsModel, 
                out var poModel, 
                out var ironModel, 
                out var copperModel);

            list.Add(new WaterTestSummaryHeaderCellViewModel(pool.PoolName, _waterTestTimeStamp));
            list.Add(errorCell);
            list.Add(new PlainTextCellViewModel(Strings.Review_the_values_you_entered_to_ensure_they_are_correct__Then_proceed_to_your_treatment_plan_)
            {
                Alignment = Enums.TextAlignment.Center,
                TextColor = Constants.Colors.DarkGrey
            });
            
            // Add all chemical readings 
            list.Add(new WaterTestSummaryCellViewModel(phModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(facModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(alkModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(cyaModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(tacModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(chModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(poModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(ironModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(copperModel, NavigateToInfoScreen, isDetailView: true));
            list.Add(new WaterTestSummaryCellViewModel(tdsModel, NavigateToInfoScreen, isDetailView: true));
            // Salt, bromine and biguanides are built here rather than in ExtractChemicalModels, so
            // they count toward the on-screen problem total but are left out of the analytics
            // event.
            list.Add(
                new WaterTestSummaryCellViewModel(
                    WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Salt, pool, state.Salt),
                    NavigateToInfoScreen, isDetailView: true));
            list.Add(
                new WaterTestSummaryCellViewModel(
                    WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Bromine, pool, state.Bromine),
                    NavigateToInfoScreen, isDetailView: true));
            list.Add(
                new WaterTestSummaryCellViewModel(
                    WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Biguanides, pool, state.Biguanides),
                    NavigateToInfoScreen, isDetailView: true));

            // Counts every list item that implements ISummaryGraphViewModel, using each one's
            // underlying model; OfType skips items that do not implement it.
            var problemCount = GetProblemCount(list.OfType<ISummaryGraphViewModel>().Select(i => i.GraphViewModel.WaterTestingModel));

            // Pluralises only above one: a count of 1 uses Strings.Problem and a count of 3 uses
            // Strings.Problems.
            var problemText = problemCount > 1 ? Strings.Problems : Strings.Problem;
            errorCell.Error = $"{problemCount} {problemText} {Strings.Found}";

            // With zero problems the banner is removed, so the text set just above is never shown.
            if (problemCount <= 0)
            {
                list.Remove(errorCell);
            }
            
            ListItems = list;
        }

        /// <summary>
        /// Builds the ten chemical models used by both the list and the analytics event, so both
        /// read each chemical from the same state field with the same pool profile.
        /// </summary>
        private static void ExtractChemicalModels(
            WaterTestState state, PoolProfile pool,
            out WaterTestSummaryChemicalModel phModel, 
            out WaterTestSummaryChemicalModel facModel, 
            out WaterTestSummaryChemicalModel alkModel, 
            out WaterTestSummaryChemicalModel cyaModel, 
            out WaterTestSummaryChemicalModel tacModel, 
            out WaterTestSummaryChemicalModel chModel, 
            out WaterTestSummaryChemicalModel tdsModel, 
            out WaterTestSummaryChemicalModel poModel, 
            out WaterTestSummaryChemicalModel ironModel, 
            out WaterTestSummaryChemicalModel copperModel)
        {
            phModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.pH, pool, state.Ph);
            facModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.FreeAvailableChlorine, pool, state.FreeAvailableChlorine);
            alkModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Alkalinity, pool, state.TotalAlkalinity);
            cyaModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.CyanuricAcid, pool, state.CyanuricAcid);
            tacModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.AvailableChlorine, pool, state.TotalAvailableChlorine);
            chModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.CalciumHardness, pool, state.CalciumHardness);
            tdsModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.DissolvedSolids, pool, state.TotalDissolvedSolids);
            poModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Phosphates, pool, state.Phosphates);
            ironModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Iron, pool, state.Iron);
            copperModel = WaterTestSummaryChemicalModel.FromTypeAndValue(WaterTestType.Copper, pool, state.Copper);
        }

        /// <summary>
        /// A model counts as a problem whenever IsValueWithinIdealRange is false; the model itself
        /// decides how a missing reading is treated.
        /// </summary>
        private static int GetProblemCount(IEnumerable<WaterTestSummaryChemicalModel> items)
        {
            return items.Count(i => !i.IsValueWithinIdealRange);
        }

        private Task DoSubmitAsync()
        {
            // The bool parameter is true only when this screen was reached with the SiriAccuble
            // context.
            return NavigationService.Navigate<VisibleProblemsWaterTestViewModel, bool>(_navigationContext == NavigationContext.SiriAccuble);
        }

        /// <summary>
        /// Given to every chemical cell as its info callback; it opens the info screen with that
        /// cell's model.
        /// </summary>
        private Task NavigateToInfoScreen(WaterTestSummaryChemicalModel model)
        {
            return NavigationService.Navigate<WaterTestSummaryChemicalModel>(typeof(WaterTestChemicalInfoViewModel), model);
        }

        private Task DoCloseAsync()
        {
            // Signed-out users just close this screen; the context checks below apply only to
            // signed-in users.
            if (!SessionProvider.IsUserLoggedIn)
            {
                return NavigationService.Close(this);
            }

            // Arriving from the input screen pops back to it; any other context closes the whole
            // modal flow.
            if (_navigationContext == NavigationContext.WaterTestInput)
            {
                return NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(WaterTestInputViewModel)));
            }

            return NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        public override void Prepare(NavigationContext ctx)
        {
            _navigationContext = ctx;
            // Shows a back arrow exactly when DoCloseAsync would pop back to the input screen,
            // otherwise a close icon.
            LeftButtonImageName = _navigationContext == NavigationContext.WaterTestInput ? "ic_back_azure" : "ic_close";
            AnchorButtonTitle = Strings.Next.ToLower();
        }

        private void SubmitTreamentPlantAnalyticsEvent()
        {
            var state = _waterTestState.State;
            var pool = state?.PoolProfile;
            // Logs a warning and sends no event when either is missing, rather than throwing.
            if (state == null || pool == null)
            {
                Logger.Warn(GetType().Name,
                    $"Expected state and pool to not be null, found state: {state}, pool: {pool}");
                return;
            }
            ExtractChemicalModels(state,
                pool,
                out var phModel,
                out var facModel,
                out var alkModel,
                out var cyaModel,
                out var tacModel,
                out var chModel,
                out var tdsModel,
                out var poModel,
                out var ironModel,
                out var copperModel);
            var waterTestModels = new List<WaterTestSummaryChemicalModel>
            {
                phModel,
                facModel,
                alkModel,
                cyaModel,
                tacModel,
                chModel,
                tdsModel,
                poModel,
                ironModel,
                copperModel
            };
            var problemCount = GetProblemCount(waterTestModels);
            // isAccublue is 1 only for the SpinLiteWaterTest context. isOutOfCalibration is 1 only
            // when all ten readings have values.
            var dictionary = new Dictionary<string, string>
            {
                {"pbCount", $"{problemCount}"},
                {"isAccublue", $"{(_navigationContext == NavigationContext.SpinLiteWaterTest ? 1 : 0)}"},
                {"isOutOfCalibration", $"{(waterTestModels.All(m => m.CurrentValue.HasValue) ? 1 : 0)}"},
            };
            // Adds one entry per model, keyed by its abbreviation, to the same dictionary. A
            // missing reading interpolates to an empty string, and a repeated key overwrites the
            // earlier entry.
            var dic = waterTestModels.Aggregate(dictionary,
                (res, current) =>
                {
                    res[current.Abbreviation] = $"{current.CurrentValue}";
                    return res;
                });
            AnalyticsService.TrackEvent("treatment_plan_result", dic);
        }
    }
}

/*
 * Collects the visible pool problems the user reports during a water test and submits them with
 * the rest of the test. Initialize creates an algae cell and a toggle-collection cell once, and
 * ReloadDataAsync places those same instances under two headers, so a reload keeps what the user
 * selected. The anchor button runs DoSubmitAsync. It copies every selection into the shared
 * IModelState<WaterTestState>, submits that state through WaterTestService, records analytics and
 * opens the treatment plan. The bool passed to Prepare is carried through to the treatment plan
 * parameter.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class VisibleProblemsWaterTestViewModel : BaseListViewModel<bool>
    {
        VisibleAlgaeCellViewModel _visibleAlgaeCell;
        private ToggleCollectionCellViewModel _toggleCollectionCellViewModel;

        IModelState<WaterTestState> _waterTestState;

        private readonly TreatmentPlanStore _treatmentPlanStore;
        private readonly TreatmentStepStore _treatmentStepStore;

        /// <summary>
        /// Set only by Prepare and forwarded as IsShownFromAsistantWaterTestFlow; it stays false
        /// unless Prepare receives true.
        /// </summary>
        private bool _isSiriTest = false;
        private string _anchorButtonTitle;
        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }


        ButtonStyle _anchorButtonStyle;
        public ButtonStyle AnchorButtonStyle
        {
            get => _anchorButtonStyle;
            set => SetProperty(ref _anchorButtonStyle, value);
        }


        IMvxAsyncCommand _closeCommand;
        public IMvxAsyncCommand CloseCommand
        {
            // Created on first read and reused afterwards, so bindings always get the same command
            // instance.
            get => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(DoCloseAsync));
        }

        MvxAsyncCommand _anchorButtonCommand;
        public MvxAsyncCommand AnchorButtonCommand
        {
            get => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoSubmitAsync));
        }

        public VisibleProblemsWaterTestViewModel(
            IAggregatedServices services,
            IModelState<WaterTestState> waterTestState,
            TreatmentPlanStore treatmentPlanStore,
            TreatmentStepStore treatmentStepStore) : base(services)
        {
            ViewTitle = Strings.Water_Test;

            _waterTestState = waterTestState;
            _treatmentPlanStore = treatmentPlanStore;
            _treatmentStepStore = treatmentStepStore;

            AnchorButtonTitle = Strings.save_and_view_treatment_plan;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The cells are created here and not in ReloadDataAsync, so their selections survive a
            // reload. DoSubmitAsync reads these fields, so Initialize must have run before the
            // anchor button is used.
            _visibleAlgaeCell = new VisibleAlgaeCellViewModel();

            _toggleCollectionCellViewModel = new ToggleCollectionCellViewModel();

            await ReloadDataAsync();
        }

        protected async override Task ReloadDataAsync()
        {
            // Replaces the whole collection each time, in this order: section header, instruction
            // header, algae cell, toggle cell.
            ListItems = new ObservableCollection<BaseCellViewModel>
            {
                new TextHeaderCellViewModel(Strings.ProblemsToDiscuss,
                                            17,
                                            Colors.PeacockBlue,
                                            TextAlignment.Left,
                                            TextStyleEnum.Semibold),

                new TextHeaderCellViewModel(Strings.SelectProblems,
                                            17,
                                            Colors.Black,
                                            TextAlignment.Left,
                                            TextStyleEnum.Regular),

                _visibleAlgaeCell,

                _toggleCollectionCellViewModel,

            };

            await base.ReloadDataAsync();
        }

        private Task DoSubmitAsync()
        {
            // state is the shared state object itself, so these assignments change
            // _waterTestState.State directly. That is why the later ToAnalyticsDictionary call
            // already sees the new selections.
            var state = _waterTestState.State;
            state.BlackAlgae = _visibleAlgaeCell.BlackAlgaeSelected();
            state.GreenYellowBrownAlgae = _visibleAlgaeCell.GreenYellowSelected();
            state.SurfaceStains = _toggleCollectionCellViewModel.SurfaceStains.Selected;
            state.ScaleFormation = _toggleCollectionCellViewModel.ScaleFormation.Selected;
            state.FreshFill = _toggleCollectionCellViewModel.FreshFill.Selected;
            state.CloudyHazyWater = _toggleCollectionCellViewModel.CloudyHazyWater.Selected;
            state.DarkOilyWaterRing = _toggleCollectionCellViewModel.DarkOilyWaterRing.Selected;
            state.WaterFoaming = _toggleCollectionCellViewModel.WaterFoaming.Selected;
            state.DirtyFilter = _toggleCollectionCellViewModel.DirtyWaterFilter.Selected;

            // Submission, analytics and navigation all run inside the delegate given to
            // GetFromApi. If SubmitAsync throws, the events are not tracked and no navigation
            // happens.
            return GetFromApi(async () =>
            {
                // Both stores and the current login status are handed to the service together with
                // the filled-in state.
                var treatmentPlan = await WaterTestService.SubmitAsync(state, _treatmentPlanStore, _treatmentStepStore, SessionProvider.IsUserLoggedIn);

                // Two events are recorded: a generic click event, and the submit event carrying
                // the whole state as a dictionary.
                TrackEvent("Click", AnalyticsHelper.SubmitWaterTestEvent);
                AnalyticsService.TrackEvent(AnalyticsHelper.SubmitWaterTestEvent, _waterTestState.State.ToAnalyticsDictionary());
                await NavigationService.Navigate<TreatmentPlanParameter>(typeof(TreatmentPlanViewModel), new TreatmentPlanParameter
                {
                    IsShownWithinWaterTestFlow = true,
                    TreatmentPlan = treatmentPlan, 
                    IsShownFromAsistantWaterTestFlow = _isSiriTest
                });
            });
        }

        /// <summary>
        /// Closes the modal through a presentation hint and does not navigate to another screen.
        /// </summary>
        private Task DoCloseAsync()
            => NavigationService.ChangePresentation(new CloseModalPresentationHint());

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so the flag is set before the list is built.
        /// </summary>
        public override void Prepare(bool parameter)
        {
            _isSiriTest = parameter;
        }
    }
}

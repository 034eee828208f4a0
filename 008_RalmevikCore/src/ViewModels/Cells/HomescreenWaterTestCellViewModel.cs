/*
 * Summarises one water test on the home screen: pool name, a location line built from in-store or
 * at-home plus the test date, and the chemical readings. After storing the inputs, the constructor
 * calls PreprocessData. PreprocessData marks the test balanced when every reading is within its
 * ideal range and re-sorts the readings by test type. Tapping the row and tapping the
 * treatment-plan button both pass the stored result id, which may be null, to the creator's
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HomescreenWaterTestCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private Func<string, Task> _openTreatmentPlanAction;
        private IMvxAsyncCommand _openTreatmentPlanCommand;

        private bool _isInStoreTest;
        private bool _isBalanced;

        private string _poolNameText;
        private string _waterTestLocationText;
        private bool _areAllTestsIdeal;

        private List<WaterTestSummaryChemicalModel> _presentingWaterTestingModels;

        private readonly string _resultId;

        public IMvxAsyncCommand OpenTreatmentPlanCommand =>
            _openTreatmentPlanCommand ??= new MvxAsyncCommand(DoOpenTreatmentPlan);

        public bool IsInStoreTest
        {
            get => _isInStoreTest;
            set => SetProperty(ref _isInStoreTest, value);
        }

        public bool IsBalanced
        {
            get => _isBalanced;
            set => SetProperty(ref _isBalanced, value);
        }

        public string PoolNameText
        {
            get => _poolNameText;
            set => SetProperty(ref _poolNameText, value);
        }

        public string WaterTestLocationText
        {
            get => _waterTestLocationText;
            set => SetProperty(ref _waterTestLocationText, value);
        }

        public bool AreAllTestsIdeal
        {
            get => _areAllTestsIdeal;
            set => SetProperty(ref _areAllTestsIdeal, value);
        }

        public List<WaterTestSummaryChemicalModel> PresentingWaterTestingModels
        {
            get => _presentingWaterTestingModels;
            set => SetProperty(ref _presentingWaterTestingModels, value);
        }

        public string ViewTreatmentPlan => Strings.ViewTreatmentPlan;

        public bool HandleSelection => true;
        public Func<Task> OnCellSelected => DoOpenTreatmentPlan;

        public HomescreenWaterTestCellViewModel(List<WaterTestSummaryChemicalModel> models,
            Func<string, Task> openTreatmentPlanAction,
            bool isInStoreTest, string poolName, DateTime testDate, string resultId = null)
        {
            PresentingWaterTestingModels = models;
            _openTreatmentPlanAction = openTreatmentPlanAction;
            IsInStoreTest = isInStoreTest;
            PoolNameText = string.Format(Strings.home_pool_name, poolName);
            // The date is formatted month first with a four-digit year; in a custom .NET format
            // string, '/' becomes the current culture's date separator.
            var waterTestDescription = string.Format(Strings.home_water_test_description, testDate.ToString("MM/dd/yyyy"));
            var locationText = IsInStoreTest ? Strings.In_Store : Strings.At_Home;
            // The location line is the Your text, the in-store or at-home text and the formatted
            // description, joined by single spaces.
            WaterTestLocationText = Strings.Your + " " + locationText + " " + waterTestDescription;
            _resultId = resultId;
            PreprocessData();
        }

        /// <summary>
        /// Requires a non-null reading list, since the list is queried directly.
        /// </summary>
        public void PreprocessData()
        {
            var tempInvalidWaterChemical = PresentingWaterTestingModels
                .Where(x => !x.IsValueWithinIdealRange);

            // An empty list counts as balanced, because Any finds no reading outside its range.
            IsBalanced = tempInvalidWaterChemical == null || !tempInvalidWaterChemical.Any();

            // Sorting builds a new list and assigns it through the property, so bindings see the
            // reordered readings. Readings of the same type keep their original order because
            // OrderBy is stable.
            PresentingWaterTestingModels = PresentingWaterTestingModels
                .OrderBy(o => o.WaterTestType)
                .ToList();
        }

        private Task DoOpenTreatmentPlan()
        {
            return _openTreatmentPlanAction.Invoke(_resultId);
        }
    }
}

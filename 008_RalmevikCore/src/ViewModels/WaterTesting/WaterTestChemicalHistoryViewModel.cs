/*
 * Shows the history of one water-test type as a date dropdown, a graph card and one row per day
 * value. Prepare takes the pool profile and test type from the parameter, sets the title and
 * builds the list. When the base class supplies tests for another date through PopulateView, the
 * test matching the remembered type is picked and the list is rebuilt with the same profile.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Models;
using System.Collections.ObjectModel;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Routing.Parameters;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestChemicalHistoryViewModel : WaterTestHistoryViewModel, IMvxViewModel<WaterTestChemicalHistoryParameter>
    {
        public WaterTestChemicalHistoryViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        public void Prepare(WaterTestChemicalHistoryParameter parameter)
        {
            _defaultProfile = parameter.PoolProfile;
            _waterTestType = parameter.WaterTest.WaterTestType;
            ViewTitle = parameter.WaterTest.WaterTestType.ToTitle();

            InitializeListItems(parameter.Date, parameter.WaterTest);
        }

        /// <summary>
        /// Rebuilds ListItems from scratch on each call. One graph view model is shared by the card
        /// and every value row.
        /// </summary>
        private void InitializeListItems(DateTime date, DTO.WaterTest waterTest)
        {
            var cellViewModels = new List<BaseCellViewModel>();

            cellViewModels.Add(new WaterTestHistoryDateDropdownCellViewModel(date, DateChangedCommand));

            var viewModel = waterTest.ToWaterTestGraphViewModel(_defaultProfile, date);
            cellViewModels.Add(new WaterTestCardCellViewModel(viewModel, _defaultProfile, date));

            // DayValueList may be null; then only the dropdown and the card are listed.
            if (viewModel.DayValueList != null)
            {
                foreach (var valueModel in viewModel.DayValueList)
                {
                    cellViewModels.Add(new WaterTestChemicalValueCellViewModel(viewModel, valueModel));
                }
            }

            ListItems = new ObservableCollection<BaseCellViewModel>(cellViewModels);
        }

        protected override void PopulateView(DateTime date, IEnumerable<DTO.WaterTest> waterTests)
        {
            // Only the first test whose type matches the type set in Prepare is used. Tests of
            // other types for that date are ignored.
            var waterTest = waterTests.FirstOrDefault(c => c.WaterTestType == _waterTestType);
            InitializeListItems(date, waterTest);
        }

    }
}

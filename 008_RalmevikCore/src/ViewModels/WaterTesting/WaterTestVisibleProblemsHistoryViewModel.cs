/*
 * Shows the reported problems for one water test history date. Prepare takes the pool, date and
 * problem tests from the navigation parameter and switches the inherited history screen to the
 * reported-problems type and title. It then builds the list from the non-numeric tests only.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestVisibleProblemsHistoryViewModel : WaterTestHistoryViewModel, IMvxViewModel<WaterTestVisibleProblemsParameter>
    {
        public WaterTestVisibleProblemsHistoryViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
        }

        public void Prepare(WaterTestVisibleProblemsParameter parameter)
        {
            _defaultProfile = parameter.PoolProfile;
            _waterTestType = WaterTestType.ReportedProblems;
            ViewTitle = Strings.ReportedProblems;

            // Runs last so the profile and test type set above are in place when the list is
            // built.
            PopulateView(parameter.Date, parameter.ProblemTests);
        }

        protected override void PopulateView(DateTime date, IEnumerable<WaterTest> waterTests)
        {
            // A deferred filter: each consumer below re-enumerates waterTests through it.
            var nonNumericTests = waterTests.Where(x => !x.WaterTestType.IsNumericTest());
            var Items = new List<BaseCellViewModel>();

            Items.Add(new WaterTestHistoryDateDropdownCellViewModel(date, DateChangedCommand));

            var waterTestGraphsViewModel = nonNumericTests.ToWaterTestGraphViewModel(date);
            Items.Add(new WaterTestCardCellViewModel(waterTestGraphsViewModel, _defaultProfile, date));

            var problemsViewModels = nonNumericTests.ToProblemsDictionary(date);

            // One problems cell follows the card for each dictionary entry, in the dictionary's
            // enumeration order.
            foreach (var problemsViewModelPair in problemsViewModels)
            {
                Items.Add(new ReportedProblemsCellViewModel(problemsViewModelPair.Value.Problems, problemsViewModelPair.Value.TestDate));
            }

            // Copied into a new collection and assigned in one step, replacing any list shown
            // before.
            ListItems = new ObservableCollection<BaseCellViewModel>(Items);
        }
    }
}

/*
 * Builds an information page for one chemical summary, once, in Prepare. The page has a header
 * with the chemical's name, a summary cell built from the same model, and then one
 * question-and-answer cell per FAQ entry in the order the FAQs are given.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestChemicalInfoViewModel : BaseListViewModel<WaterTestSummaryChemicalModel>
    {
        public WaterTestChemicalInfoViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Information;
        }

        public override void Prepare(WaterTestSummaryChemicalModel parameter)
        {
            var listItems = new MvxObservableCollection<BaseCellViewModel>();

            listItems.Add(new EditFormHeaderCellViewModel(parameter.Name, "", Colors.PeacockBlue));
            listItems.Add(new WaterTestSummaryCellViewModel(parameter, null, false, true));
            // An empty FAQs collection leaves only the header and the summary cell.
            foreach (var faq in parameter.FAQs)
            {
                listItems.Add(new TitleTextCellViewModel(faq.Question, faq.Answer));
            }

            ListItems = listItems;
        }

    }
}

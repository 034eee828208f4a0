/*
 * Gives water test history its own empty-state cell type; every argument passes straight to
 * EmptyStateCellViewModel and nothing is added.
 */
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestHistoryEmptyStateViewModel : EmptyStateCellViewModel
    {
       public WaterTestHistoryEmptyStateViewModel(string title, string subtitle, string buttonText, string imageSource, IMvxAsyncCommand actionButtonCommand) : base(title, subtitle, buttonText, imageSource, actionButtonCommand)
       {
            
       }

    }
}

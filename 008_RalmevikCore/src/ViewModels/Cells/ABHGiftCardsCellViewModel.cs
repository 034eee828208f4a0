/*
 * Holds one bindable title string for a cell. The constructor sets it through the change-raising
 * setter, so a later write notifies a bound view only when the text differs.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ABHGiftCardsCellViewModel : BaseCellViewModel
    {
        private string _ABHTitleText;
        public string ABHTitleText { get => _ABHTitleText; set => RaiseAndSetIfChanged(ref _ABHTitleText, value); }

        public ABHGiftCardsCellViewModel(string titleText)
        {
            ABHTitleText = titleText;
            
        }

    }
}

/*
 * Base for a cell holding a list of child cells in ListItems, with one command for item taps. Taps
 * reach ItemSelectedAsync only when a subclass overrides HandleSelection to return true. By
 * default, both HandleSelection and ItemSelectedAsync do nothing.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseSliderCellViewModel : BaseCellViewModel
    {
        private MvxObservableCollection<BaseCellViewModel> _listItems;

        public virtual bool HandleSelection => false;

        public MvxObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }


        private MvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;


        public virtual MvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand
        {
            get
            {
                // Created on first read and reused after that. The getter is virtual, so
                // subclasses can supply their own command.
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync);
                return _itemSelectedCommand;
            }
        }

        private async Task DoSelectItemAsync(BaseCellViewModel item)
        {
            // With HandleSelection false, taps end here and ItemSelectedAsync is never called.
            if (!HandleSelection)
            {
                return;
            }

            await ItemSelectedAsync(item);
        }
        
        public virtual Task ItemSelectedAsync(BaseCellViewModel item)
        {
            return Task.CompletedTask;
        }
    }
}

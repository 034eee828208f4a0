/*
 * Abstract expandable filter section that holds a title, a list of child cells and a count, and
 * routes item taps through ItemSelectedCommand. Taps on SelectionCellViewModel items go to the
 * subclass's HandleItemSelected, and any other cell type completes without action. HandleExpand
 * flips IsExpanded and points the chevron up when expanded and down when collapsed; setting
 * IsExpanded directly leaves the chevron unchanged.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class ExpandableFilterCellViewModel : BaseCellViewModel
    {
        private string _title, _chevronImage = "ic_chevrondown";
        private bool _isExpanded;
        private ObservableCollection<BaseCellViewModel> _listItems;
        private int _itemCount;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public string ChevronImage
        {
            get => _chevronImage;
            set => SetProperty(ref _chevronImage, value);
        }

        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }

        /// <summary>
        /// Set separately and not derived from ListItems, so the two stay in step only if callers
        /// update both.
        /// </summary>
        public int ItemCount
        {
            get => _itemCount;
            set => SetProperty(ref _itemCount, value);
        }

        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        public IMvxCommand<BaseCellViewModel> ItemSelectedCommand =>
            _itemSelectedCommand ??
            (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync));

        protected ExpandableFilterCellViewModel(string title)
        {
            Title = title;
        }

        /// <summary>
        /// A null item or any other cell type fails the pattern match and returns an already
        /// completed task.
        /// </summary>
        protected Task DoSelectItemAsync(BaseCellViewModel item)
        {
            if (item is SelectionCellViewModel selectionCellViewModel)
                return HandleItemSelected(selectionCellViewModel);
            else
                return Task.CompletedTask;
        }

        protected abstract Task HandleItemSelected(SelectionCellViewModel selectionCellViewModel);

        /// <summary>
        /// Starts collapsed with the down chevron; the image is chosen after the flip, so it
        /// matches the new state.
        /// </summary>
        public void HandleExpand()
        {
            IsExpanded = !IsExpanded;
            ChevronImage = IsExpanded ? "ic_chevronup" : "ic_chevrondown";
        }
    }
}

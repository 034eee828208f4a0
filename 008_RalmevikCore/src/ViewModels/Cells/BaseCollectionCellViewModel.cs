/*
 * Base for a cell that holds a swipeable set of child cells in Options and tracks which one is
 * current. SwipedCommand stores the index it receives as CurrentIndex, raising change notification
 * so bindings follow.
 */
using System.Collections.ObjectModel;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseCollectionCellViewModel<TListType> : BaseCellViewModel where TListType : BaseCellViewModel
    {
        private ObservableCollection<TListType> _options;
        private IMvxCommand<int> _swipedCommand;
        private int _currentIndex;

        public ObservableCollection<TListType> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        /// <summary>
        /// Created on first read; the int parameter is taken as the new current index and stored as
        /// given.
        /// </summary>
        public IMvxCommand<int> SwipedCommand => _swipedCommand ?? (_swipedCommand = new MvxCommand<int>(DoOnSwipe));

        public int CurrentIndex
        {
            get => _currentIndex;
            set => SetProperty(ref _currentIndex, value);
        }

        protected void DoOnSwipe(int newIndx)
        {
            CurrentIndex = newIndx;
        }
        
        protected BaseCollectionCellViewModel()
        {
        }
    }
}

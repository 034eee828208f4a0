/*
 * A base class for paged list screens that keeps the current page in CurrentIndex. The next and
 * previous commands bounds-check against ListItems, raise SwitchIndexInteraction so the view moves
 * to the page, and then update the index. A swipe made in the view only updates the index, because
 * the view has already moved. OnIndexChanged is the one place the index is set, so an override
 * that skips the base call leaves CurrentIndex unchanged.
 */
using System.Linq;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public class BaseSwipeListViewModel : BaseListViewModel
    {
        private IMvxCommand _nextCommand;
        private IMvxCommand _prevCommand;
        private IMvxCommand<int> _swipedCommand;

        private int _currentIndex;
        private MvxInteraction<PagingInteraction> _switchIndexInteraction = new MvxInteraction<PagingInteraction>();

        public IMvxCommand NextCommand =>
            _nextCommand ?? (_nextCommand = new MvxCommand(DoGoToNext));

        public IMvxCommand PrevCommand =>
            _prevCommand ?? (_prevCommand = new MvxCommand(DoGoToPrevious));

        public IMvxCommand<int> SwipedCommand =>
            _swipedCommand ?? (_swipedCommand = new MvxCommand<int>(DoOnSwipe));

        public int CurrentIndex
        {
            get => _currentIndex;
            set => SetProperty(ref _currentIndex, value);
        }

        public IMvxInteraction<PagingInteraction> SwitchIndexInteraction => _switchIndexInteraction;

        public BaseSwipeListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        protected void DoGoToNext()
        {
            if (ListItems == null || !ListItems.Any())
                return;

            // For example, with three items and CurrentIndex 2, indexToGo is 3, which is above the
            // last index 2, so nothing happens.
            var indexToGo = CurrentIndex + 1;

            var maxNumberOfItems = ListItems.Count - 1;

            if (indexToGo > maxNumberOfItems)
                return;

            GoToIndex(indexToGo, true);
        }

        protected void DoGoToPrevious()
        {
            if (ListItems == null || !ListItems.Any())
                return;

            var indexToGo = CurrentIndex - 1;

            // At the first page nothing happens; there is no wrap-around.
            if (indexToGo < 0)
                return;

            GoToIndex(indexToGo, true);
        }

        /// <summary>
        /// There is no bounds check here, so callers must pass a valid index.
        /// </summary>
        protected void GoToIndex(int index, bool animated)
        {
            var paging = new PagingInteraction()
            {
                Animated = animated,
                DestinationIndex = index
            };

            _switchIndexInteraction.Raise(paging);
            OnIndexChanged(index);
        }

        protected void DoOnSwipe(int newIndx)
        {
            // The view reports the page it already shows, so no interaction is raised and the
            // index is not bounds-checked.
            OnIndexChanged(newIndx);
        }

        protected virtual void OnIndexChanged(int newIndx)
        {
            CurrentIndex = newIndx;
        }
    }

    public class PagingInteraction
    {
        public bool Animated { get; set; }
        public int DestinationIndex { get; set; }
    }

    public abstract class BaseSwipeListViewModel<TParameter> : BaseSwipeListViewModel, IMvxViewModel<TParameter>
    {
        protected BaseSwipeListViewModel(IAggregatedServices services) : base(services)
        {
        }

        public abstract void Prepare(TParameter parameter);
    }
}

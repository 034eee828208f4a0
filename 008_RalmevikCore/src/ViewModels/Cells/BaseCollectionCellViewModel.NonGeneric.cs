/*
 * Base for a cell that shows a row of option cells and tracks which one is current. A tap sets
 * CurrentIndex to the tapped item's position in Options. A swipe passes the new index to
 * DoOnSwipe, which subclasses may override and which by default stores it unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseCollectionCellViewModel : BaseCellViewModel
    {
        private ObservableCollection<BaseCellViewModel> _options;
        private Color _optionsBackgroundColor;
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        private IMvxCommand<int> _swipedCommand;
        private int _currentIndex;

        public ObservableCollection<BaseCellViewModel> Options
        {
            get => _options;
            set => RaiseAndSetIfChanged(ref _options, value);
        }

        public Color OptionsBackgroundColor
        {
            get => _optionsBackgroundColor;
            set => RaiseAndSetIfChanged(ref _optionsBackgroundColor, value);
        }

        public virtual IMvxCommand<BaseCellViewModel> ItemSelectedCommand
        {
            get
            {
                if (_itemSelectedCommand == null)
                {
                    _itemSelectedCommand = new MvxCommand<BaseCellViewModel>((item) =>
                    {
                        if (_options != null)
                        {
                            // IndexOf returns -1 for an item not in Options, so a stale item sets
                            // CurrentIndex to -1; with Options null the tap does nothing.
                            CurrentIndex = _options.IndexOf(item);
                        }
                    });
                }
                return _itemSelectedCommand;
            }
        }

        public IMvxCommand<int> SwipedCommand
        {
            get
            {
                if (_swipedCommand == null)
                {
                    _swipedCommand = new MvxCommand<int>((index) =>
                    {
                        DoOnSwipe(index);
                    });
                }
                return _swipedCommand;
            }
        }

        public int CurrentIndex
        {
            get => _currentIndex;
            set => RaiseAndSetIfChanged(ref _currentIndex, value);
        }

        /// <summary>
        /// Copies the index as given, with no range check against Options.
        /// </summary>
        protected virtual void DoOnSwipe(int newIndx)
        {
            CurrentIndex = newIndx;
        }

        protected virtual void CurrentIndexChanged()
        {
        }
    }
}

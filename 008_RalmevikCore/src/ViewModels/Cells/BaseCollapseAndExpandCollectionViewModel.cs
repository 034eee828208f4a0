/*
 * Generic base for an expandable row that owns a collection of T, a selected item and bindable
 * header, footer, chevron and icon settings for the view. Expanding or collapsing is not decided
 * here: the toggle command hands this cell to a command supplied by the owner. That command can
 * then change IsExpanded and the other properties; nothing in this class changes them after
 * construction. Subclasses fill the display properties.
 */
using System.Buffers.Text;
using System.Collections.ObjectModel;
using System.Drawing;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseCollapseAndExpandCollectionViewModel<T> : BaseCellViewModel
    {
        private IMvxAsyncCommand _setViewState;
        private bool _expanded;
        private string _chevronImage;
        private string _leftIconImage;
        private bool _leftIconVisible;
        private string _selectedItemFavoriteIcon;
        private bool _selectedItemFavoriteIconVisible;
        private ObservableCollection<T> _items;
        private T _selectedItem;
        private string _selectedItemHeaderText;
        private bool _selectedItemHeaderTextVisible;
        private string _selectedItemTitleText;
        private string _footerText;
        private bool _footerTextVisible;
        private string _footerIcon;
        private bool _footerIconVisible;
        /// <summary>
        /// Supplied by the owner and called with the cell itself, so one command instance can serve
        /// many rows and still know which one was tapped.
        /// </summary>
        protected readonly IMvxAsyncCommand<BaseCellViewModel> _setViewStateTask;

        /// <summary>
        /// Built on first read and reused; each run awaits the owner's command with this cell. A
        /// null setViewStateTask fails only when the command runs, not at construction.
        /// </summary>
        public IMvxAsyncCommand SetViewStateCommand
        {
            get
            {
                if (_setViewState == null)
                    _setViewState = new MvxAsyncCommand(() => _setViewStateTask.ExecuteAsync(this));

                return _setViewState;
            }
        }

        // Bindable Properties
        public bool IsExpanded { get => _expanded; set => SetProperty(ref _expanded, value); }

        public string ChevronImage { get => _chevronImage; set => SetProperty(ref _chevronImage, value); }

        public string LeftIconImage { get => _leftIconImage; set => SetProperty(ref _leftIconImage, value); }

        public bool LeftIconVisible { get => _leftIconVisible; set => SetProperty(ref _leftIconVisible, value); }

        public string SelectedItemFavoriteIcon { get => _selectedItemFavoriteIcon; set => SetProperty(ref _selectedItemFavoriteIcon, value); }

        public bool SelectedItemFavoriteIconVisible { get => _selectedItemFavoriteIconVisible; set => SetProperty(ref _selectedItemFavoriteIconVisible, value); }

        /// <summary>
        /// Replacing the collection raises a change; adding or removing items raises the
        /// collection's own events instead.
        /// </summary>
        public ObservableCollection<T> Items { get => _items; set => SetProperty(ref _items, value); }

        /// <summary>
        /// Not checked against Items here, so the selected value need not be in the collection.
        /// </summary>
        public T SelectedItem { get => _selectedItem; set => SetProperty(ref _selectedItem, value); }

        public string SelectedItemHeaderText { get => _selectedItemHeaderText; set => SetProperty(ref _selectedItemHeaderText, value); }

        public bool SelectedItemHeaderTextVisble { get => _selectedItemHeaderTextVisible; set => SetProperty(ref _selectedItemHeaderTextVisible, value); }

        public string SelectedItemTitleText { get => _selectedItemTitleText; set => SetProperty(ref _selectedItemTitleText, value); }

        public string FooterText { get => _footerText; set => SetProperty(ref _footerText, value); }

        public bool FooterTextVisible { get => _footerTextVisible; set => SetProperty(ref _footerTextVisible, value); }

        public string FooterIcon { get => _footerIcon; set => SetProperty(ref _footerIcon, value); }

        public bool FooterIconVisible { get => _footerIconVisible; set => SetProperty(ref _footerIconVisible, value); }


        /// <summary>
        /// IsExpanded and BackgroundColor go through their setters, so the starting state is in
        /// place before any view binds.
        /// </summary>
        public BaseCollapseAndExpandCollectionViewModel(bool expanded, IMvxAsyncCommand<BaseCellViewModel> setViewStateTask, System.Drawing.Color backgroundColor)
        {
            IsExpanded = expanded;
            _setViewStateTask = setViewStateTask;
            BackgroundColor = backgroundColor;
        }
    }
}

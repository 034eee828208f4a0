/*
 * Holds one tappable row with text and two icon sources. Every tap is reported as handled and runs
 * the delegate the creator passed in.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class IconCardCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _itemText;
        private string _primaryIconSource;
        private string _secondaryIconSource;
        
        public string ItemText
        {
            get => _itemText;
            set => SetProperty(ref _itemText, value);
        }

        public string PrimaryIconSource
        {
            get => _primaryIconSource;
            set => SetProperty(ref _primaryIconSource, value);
        }
        
        public string SecondaryIconSource
        {
            get => _secondaryIconSource;
            set => SetProperty(ref _secondaryIconSource, value);
        }
        
        /// <summary>
        /// Set only in the constructor, so the tap action stays the same for the life of the row.
        /// </summary>
        public Func<Task> OnCellSelected { get; private set; }

        public bool HandleSelection => true;
        
        /// <summary>
        /// Stores every value as passed, with no checks for null or empty text.
        /// </summary>
        public IconCardCellViewModel(string titleText, string primaryIcon, string secondaryIcon, Func<Task> onCellSelected)
        {
            ItemText = titleText;
            PrimaryIconSource = primaryIcon;
            SecondaryIconSource = secondaryIcon;
            OnCellSelected = onCellSelected;
        }
    }
}

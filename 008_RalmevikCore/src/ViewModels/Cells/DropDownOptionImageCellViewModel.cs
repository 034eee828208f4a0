/*
 * One choice in a drop-down: a display name, a fixed Value set at construction and an IsSelected
 * flag from which Hidden and Chosen are computed. DropDownImageCellViewModel flips IsSelected when
 * its selection changes. The constructor does not set Title or TextColor.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class DropDownOptionImageCellViewModel : BaseCellViewModel {
        private Color _textColor;
        private string _title;
        private string _optionName;
        public readonly string Value;
        private bool _isSelected;

        public Color TextColor { get => _textColor; set => RaiseAndSetIfChanged(ref _textColor, value); }
        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }
        public string OptionName { get => _optionName; set => RaiseAndSetIfChanged(ref _optionName, value); }
        public bool IsSelected { get => _isSelected; set => RaiseAndSetIfChanged(ref _isSelected, value); }
        /// <summary>The check mark is hidden while the option is not chosen.</summary>
        public bool Hidden => !IsSelected;
        public bool Chosen => IsSelected;

        
        public DropDownOptionImageCellViewModel(string optionName, string value, bool selected)
        {
            Value = value;
            IsSelected = selected;
            OptionName = optionName;
        }
    }
}

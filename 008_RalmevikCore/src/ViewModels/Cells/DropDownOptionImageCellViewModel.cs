using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// One row in a drop-down; Value is fixed at construction while display properties stay
    /// bindable.
    /// </summary>
    public class DropDownOptionImageCellViewModel : BaseCellViewModel {
        private Color _textColor;
        private string _title;
        private string _optionName;
        public readonly string Value;
        private bool _isSelected;

        public Color TextColor { set => RaiseAndSetIfChanged(ref _textColor, value); }
        public string Title { set => RaiseAndSetIfChanged(ref _title, value); }
        public string OptionName { set => RaiseAndSetIfChanged(ref _optionName, value); }
        public bool IsSelected { set => RaiseAndSetIfChanged(ref _isSelected, value); }

        
        public DropDownOptionImageCellViewModel(string optionName, string value, bool selected)
        {
            Value = value;
            IsSelected = selected;
            OptionName = optionName;
        }
    }
}

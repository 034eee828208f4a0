/*
 * Splits a dropdown option into a non-generic part with a bindable title and text colour, and a
 * generic part that also carries the model value it stands for.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseDropdownOptionCellViewModel : BaseCellViewModel
    {
        private Color _textColor;

        private string _title;

        public Color TextColor
        {
            get => _textColor;
            set => RaiseAndSetIfChanged(ref _textColor, value);
        }

        public string Title
        {
            get => _title;
            set => RaiseAndSetIfChanged(ref _title, value);
        }
    }

    public class BaseDropdownOptionCellViewModel<TModel> : BaseDropdownOptionCellViewModel
    {
        /// <summary>
        /// Fixed at construction, so a changed model needs a new option cell.
        /// </summary>
        public readonly TModel Value;

        public BaseDropdownOptionCellViewModel(TModel value, bool selected)
        {
            Value = value;
        }
    }
}

/*
 * One label-and-value row of a specifications list, with its background color supplied by the
 * caller; SpecificationsCellViewModel passes alternating colors to stripe the rows.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SpecificationCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _value;
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        
        public SpecificationCellViewModel(string title, string value, Color color)
        {
            BackgroundColor = color;
            Title = title;
            Value = value;
        }
    }
}

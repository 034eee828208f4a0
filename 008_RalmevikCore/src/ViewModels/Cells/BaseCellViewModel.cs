using System.Drawing;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Common base for list cells, with a background that is transparent unless a cell or its owner
    /// overrides it.
    /// </summary>
    public abstract class BaseCellViewModel : MvxViewModel
    {
        private Color _backgroundColor = Colors.Clear;
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
        
        protected BaseCellViewModel()
        {
        }
    }
}

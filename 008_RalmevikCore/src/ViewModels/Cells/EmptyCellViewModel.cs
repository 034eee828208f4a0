namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Placeholder cell with no content, for gaps in cell lists.
    /// </summary>
    public class EmptyCellViewModel : BaseCellViewModel
    {
        public EmptyCellViewModel() : base()
        {
        }
    }
}

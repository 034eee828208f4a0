namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Base of the column-laid cells, holding their margins.
    /// </summary>
    public abstract class MarginCellViewModel : BaseCellViewModel, ICellViewModel
    {
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        public int HorizontalPadding { get; set; }
    }
}

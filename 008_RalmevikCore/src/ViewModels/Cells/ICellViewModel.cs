namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A cell that a screen lays out in a column: the space above and below it and on its sides.
    /// </summary>
    public interface ICellViewModel
    {
        int TopMargin { get; set; }
        int BottomMargin { get; set; }
        int HorizontalPadding { get; set; }
    }
}

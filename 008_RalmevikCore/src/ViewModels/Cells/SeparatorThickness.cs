/*
 * Separator line weights: Thin (0), then Medium, then Thick.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public enum SeparatorThickness
    {
        Thin,
        Medium,
        Thick
    }
}

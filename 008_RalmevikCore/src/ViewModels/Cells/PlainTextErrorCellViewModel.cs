/*
 * Adds no members; it passes the title to PlainTextCellViewModel and differs from it only in type.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class PlainTextErrorCellViewModel : PlainTextCellViewModel
    {
        public PlainTextErrorCellViewModel(string title) : base(title)
        {
        }
    }
}

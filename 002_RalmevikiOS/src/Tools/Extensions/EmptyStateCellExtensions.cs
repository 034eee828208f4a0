/*
 * Binds an empty-state cell to its view model in one binding set: the anchor label shows the title
 * text and the message label shows the sub-text once Apply runs.
 */
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Interfaces;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Tools.Extensions
{
    public static class EmptyStateCellExtensions
    {
        public static void CreateBindings(this IEmptyStateCell cell)
        {
            var set = cell.CreateBindingSet<IEmptyStateCell, EmptyStateCellViewModel>();

            set.Bind(cell.AnchorMessageLabel).For(x => x.Text).To(x => x.TitleLabelText);
            set.Bind(cell.MessageLabel).For(x => x.Text).To(x => x.SubTextLabelText);

            set.Apply();
        }
    }
}

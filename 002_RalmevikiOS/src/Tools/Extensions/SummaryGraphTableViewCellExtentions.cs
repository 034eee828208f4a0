/*
 * Wires a summary-graph cell to its view model in one binding set. Five labels take their text
 * from the footer title, subtitle, info, second info and value, and the graph view takes the graph
 * accessor values. Nothing updates until Apply runs at the end.
 */
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Interfaces;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Tools.Extensions
{
    public static class SummaryGraphTableViewCellExtentions
    {
        public static void CreateBindings(this ISummaryGraphTableViewCell cell)
        {

            var set = cell.CreateBindingSet<ISummaryGraphTableViewCell, SummaryGraphCellViewModel>();

            set.Bind(cell.FooterLabel).For(x => x.Text).To(vm => vm.FooterTitle);
            set.Bind(cell.SubTitleLabel).For(x => x.Text).To(vm => vm.Subtitle);
            set.Bind(cell.TitleLabel).For(x => x.Text).To(vm => vm.Info);
            set.Bind(cell.TitleLabel2).For(x => x.Text).To(vm => vm.Info2);
            set.Bind(cell.ValueLabel).For(x => x.Text).To(vm => vm.Value);
            set.Bind(cell.GraphView).For(x => x.GraphAccessorValues).To(vm => vm.GraphAccessors);

            set.Apply();
        }
    }
}

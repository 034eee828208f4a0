using System.Collections.Generic;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class TableBindingExtensions
    {
        /// <summary>
        /// The table's rows bound with the cell mappings that draw them: the list screens take
        /// their mappings from ViewModelMappings, so the binding is kept as it is.
        /// </summary>
        public static MvxFluentBindingDescription<UITableView, TSource> WithMappings<TSource>(this MvxFluentBindingDescription<UITableView, TSource> binding, IEnumerable<ICellMapping> mappings)
            => binding;
    }
}

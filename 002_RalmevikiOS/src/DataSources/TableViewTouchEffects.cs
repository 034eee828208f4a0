using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.Tools.Extensions
{
    /// <summary>
    /// Rows a table shows without the highlight a touch gives, by the type of their cell model.
    /// </summary>
    public static class TableViewTouchEffectsExtensions
    {
        static readonly ConditionalWeakTable<UITableView, HashSet<Type>> _withoutTouchEffects = new ConditionalWeakTable<UITableView, HashSet<Type>>();

        /// <summary>Rows showing a <typeparamref name="T"/> are not highlighted when touched.</summary>
        public static void RemoveItemTouchEffects<T>(this UITableView tableView)
            => _withoutTouchEffects.GetOrCreateValue(tableView).Add(typeof(T));

        public static bool HasItemTouchEffects(this UITableView tableView, object item)
            => !(_withoutTouchEffects.TryGetValue(tableView, out var types) && types.Any(t => t.IsInstanceOfType(item)));
    }
}

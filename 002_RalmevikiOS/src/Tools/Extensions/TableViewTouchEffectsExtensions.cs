using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.Tools.Extensions
{
    /// <summary>
    /// Rows that are not tappable: a screen names their view model type, and the table shows no
    /// highlight when one is touched.
    /// </summary>
    public static class TableViewTouchEffectsExtensions
    {
        private static readonly ConditionalWeakTable<UITableView, HashSet<Type>> _withoutTouchEffects = new();

        public static void RemoveItemTouchEffects<TCellViewModel>(this UITableView tableView) =>
            _withoutTouchEffects.GetOrCreateValue(tableView).Add(typeof(TCellViewModel));

        public static bool HasNoItemTouchEffects(this UITableView tableView, object item) =>
            item != null && _withoutTouchEffects.TryGetValue(tableView, out var types) && types.Contains(item.GetType());
    }
}

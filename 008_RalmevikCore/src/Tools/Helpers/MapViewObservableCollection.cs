/*
 * Observable collection of map items that also carries the map position the items were gathered
 * around.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Observable collection utilized to notify view to recalculate distance to center position.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MapViewObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Settable only inside this assembly; the constructors set it alongside the initial items.
        /// </summary>
        public Location Position { get; internal set; }

        public MapViewObservableCollection() { }

        public MapViewObservableCollection(IEnumerable<T> collection, Location position) : base(collection)
        {
            this.Position = position;
        }

        public MapViewObservableCollection(List<T> list, Location position) : base(list)
        {
            this.Position = position;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Clearing the items also forgets the position, so an emptied collection carries no
            // stale center.
            Position = null;
        }
    }
}

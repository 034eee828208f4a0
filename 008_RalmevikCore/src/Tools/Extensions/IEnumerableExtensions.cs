/*
 * Small collection helpers: fixed-size chunking, null-or-empty checks, conversion to observable
 * collections, bulk enqueueing, an inclusive TakeWhile, and forcing a list item to refresh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// chunks is the number of items per group. With 5 items and chunks 2, the indexes 0–4
        /// divide to 0,0,1,1,2, giving [a,b],[c,d],[e]. GroupBy keeps the original order, and
        /// chunks of 0 throws a DivideByZeroException.
        /// </summary>
        public static List<List<T>> Chunk<T>(this List<T> source, int chunks)
        {
            return source
                .Select((x, i) => new {Index = i, Value = x})
                .GroupBy(x => x.Index / chunks)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        public static MvxObservableCollection<T> ToMvxObservableCollection<T>(this IEnumerable<T> collection)
        {
            return new MvxObservableCollection<T>(collection);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
        {
            // Any reads the first element, so a lazy sequence starts running when this is called.
            return collection == null || !collection.Any();
        }

        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> collection)
        {
            return collection != null && collection.Any();
        }

        public static void EnqueueRange<T>(this ConcurrentQueue<T> collection, IEnumerable<T> toEnqueue)
        {
            foreach (T item in toEnqueue)
            {
                collection.Enqueue(item);
            }
        }

        /// <summary>
        /// The three-parameter signature keeps this apart from LINQ's TakeWhile. When inclusive,
        /// the first failing element is yielded before stopping, so 1,2,5,3 with x &lt; 3 gives
        /// 1,2,5.
        /// </summary>
        public static IEnumerable<T> TakeWhile<T>(this IEnumerable<T> source, Func<T, bool> predicate, bool inclusive)
        {
            foreach (var element in source)
            {
                if (predicate(element))
                {
                    yield return element;
                }
                else
                {
                    if (inclusive)
                    {
                        yield return element;
                    }
                    break;
                }
            }
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
        {
            return new ObservableCollection<T>(collection);
        }
        
        public static void ResetItem<T>(this ObservableCollection<T> collection, T item)
        {
            // Removing the item and inserting it at the same index raises remove and add
            // notifications, so bound views redraw it. IndexOf uses equality, and an item that is
            // not present gives -1, which RemoveAt rejects.
            var index = collection.IndexOf(item);
            collection.RemoveAt(index);
            collection.Insert(index, item);
        }
    }
}

// Stand-in for MvvmCross.ViewModels.MvxObservableCollection, written from the project's callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace MvvmCross.ViewModels
{
    /// <summary>ObservableCollection with range changes raised as one Reset notification.</summary>
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressEvents;

        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressEvents)
                base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_suppressEvents)
                base.OnPropertyChanged(e);
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRange(IEnumerable<T> items)
        {
            // A null sequence is taken as empty here and the call does nothing, as in ReplaceWith
            // and RemoveItems, where MvvmCross throws ArgumentNullException for a null sequence.
            var list = items?.ToList() ?? new List<T>();
            if (list.Count == 0)
                return;

            _suppressEvents = true;
            try
            {
                foreach (var item in list)
                    Add(item);
            }
            finally
            {
                _suppressEvents = false;
            }
            RaiseReset();
        }

        public void ReplaceWith(IEnumerable<T> items)
        {
            var list = items?.ToList() ?? new List<T>();
            _suppressEvents = true;
            try
            {
                Clear();
                foreach (var item in list)
                    Add(item);
            }
            finally
            {
                _suppressEvents = false;
            }
            RaiseReset();
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            var list = items?.ToList() ?? new List<T>();
            if (list.Count == 0)
                return;

            _suppressEvents = true;
            try
            {
                foreach (var item in list)
                    Remove(item);
            }
            finally
            {
                _suppressEvents = false;
            }
            RaiseReset();
        }
    }
}

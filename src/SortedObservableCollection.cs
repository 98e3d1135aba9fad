/*
 * ObservableCollection backed by a List<T> that can be sorted in place, raising one Reset
 * notification instead of per-item moves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace IAStorUtil {
    public class SortedObservableCollection<T> : ObservableCollection<T> {

        #region Constructors

        public SortedObservableCollection() : base(new List<T>()) {
        }

        #endregion

        public void Sort() {
            Sort(Comparer<T>.Default);
        }

        public void Sort(IComparer<T> comparer) {
            // The constructor supplies a List<T>, so this cast succeeds; List<T>.Sort is not
            // stable, and a list of zero or one item raises no event.
            List<T> items = Items as List<T>;
            if (items != null && items.Count > 1) {
                items.Sort(comparer);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}

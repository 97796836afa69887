/*
 * An ObservableCollection that can add many items while raising a single Reset collection change
 * in place of one Add notice per item. The _suppressNotification flag gates OnCollectionChanged.
 * AddRange sets the flag, adds the items, clears the flag and then raises Reset; ClearAndAddRange
 * empties the list under the same flag before calling AddRange.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// A faster ObservableCollection which allows to add a range of Entities without
    /// firing an event for each of the added elements.
    /// </summary>
    /// <typeparam name="T">Any type</typeparam>
    public class FastObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressNotification;

        public FastObservableCollection()
        {
        }

        public FastObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public FastObservableCollection(List<T> list)
            : base(list)
        {
        }

        /// <summary>
        /// Only CollectionChanged is gated; the base class still raises PropertyChanged for Count
        /// and the indexer on each added item.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// Allows you to add a range of items to the collection 
        /// without firing an event for each of the added item.
        /// </summary>
        /// <param name="list">Collection to add</param>
        public void AddRange(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }

            _suppressNotification = true;

            foreach (T item in list)
            {
                Add(item);
            }
            _suppressNotification = false;

            // Reset tells listeners to reread the whole list, so they need no details per item. An
            // exception while enumerating list leaves the flag set, and later changes stay silent
            // until another AddRange finishes.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Allows you to clear and reuse existing collection 
        /// </summary>
        /// <param name="list">Collection to add</param>
        public void ClearAndAddRange(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }

            _suppressNotification = true;

            // Clear's own Reset is suppressed; AddRange then turns suppression off and raises one
            // Reset that covers both steps.
            Clear();
            AddRange(list);
        }
    }
}

/*
 * A pool of distinct items that callers lease and return. The HashSet holds only the free items,
 * so duplicates given to the constructor collapse into one. UnitOfWork runs a batch of lease calls
 * and then raises AvailableItemsChanged once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class ChartPersistence
    {
        public ChartPersistence()
        {
        }
    }

    public class ItemsSource<T> : IItemSource<T>
    {
        private readonly HashSet<T> _items;
        public event EventHandler AvailableItemsChanged;
        public ItemsSource(IEnumerable<T> items)
        {
            _items = new HashSet<T>(items);
        }

        /// <summary>
        /// Hands out an arbitrary free item in HashSet order and removes it; throws when the pool
        /// is empty.
        /// </summary>
        T IItemSource<T>.Lease()
        {
            if (_items.Count == 0)
            {
                throw new InvalidOperationException("No more colors can be leased!");
            }
            T result = _items.First();
            _items.Remove(result);

            return result;
        }

        void IItemSource<T>.Lease(T item)
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException(@"No more items of type (" + typeof(T).Name + ") can be leased!");
            }
            _items.Remove(item);
        }

        /// <summary>
        /// Returns false when the item is not free, e.g. already leased.
        /// </summary>
        bool IItemSource<T>.TryLease(T item)
        {
            var result = _items.Remove(item);

            return result;
        }

        void IItemSource<T>.ReturnLease(T item)
        {
            // Items equal to default(T) are never put back into the pool.
            if (item.Equals(default(T)))
            {
                return;
            }
            _items.Add(item);
        }

        public void UnitOfWork(Action<IItemSource<T>> csAction)
        {
            csAction.Invoke(this);
            AvailableItemsChanged.Raise(this);
        }

        public T[] AvailableItems()
        {
            return AvailableItems(_items.FirstOrDefault());
        }

        /// <summary>
        /// Returns the free items plus the caller's current item when that item is leased, e.g.
        /// free {A,B} and active C gives A, B, C.
        /// </summary>
        public T[] AvailableItems(T activeColor)
        {
            return (_items.Contains(activeColor) || activeColor.Equals(default(T))) ? _items.ToArray() : _items.Concat(new[] { activeColor }).ToArray();
        }

        public bool IsEmpty { get { return _items.Count == 0; } }

    }
}

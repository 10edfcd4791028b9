/*
 * A list wrapper that implements IList<T> over a private List<T> and raises events when items are
 * added, removed, or cleared. Single adds and inserts announce the item before storing it, while
 * Remove, Clear, AddRange and RemoveRange announce after the change. RemoveAt and the indexer
 * setter change contents without raising anything, so subscribers hear nothing from those paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UserControls
{
    public class ExtendedList<T> : IList<T>
    {
        List<T> items;

        /// <summary>
        /// Copies the given list so later edits to it don't reach this one; the constructor below
        /// copies the other instance's private items the same way.
        /// </summary>
        public ExtendedList(List<T> list)
        {
            this.items = new List<T>(list);
        }

        public ExtendedList(ExtendedList<T> list)
        {
            this.items = new List<T>(list.items);
        }

        public ExtendedList()
        {
            this.items = new List<T>();
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// ItemAdded fires before the insert, so a handler that reads this list still sees it
        /// without the new item and at the old Count.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (ItemAdded != null)
            {
                ItemAdded(this, new ListChangedEventArgs<T> { item = item });
            }
            items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        public void Add(T item)
        {
            if (ItemAdded != null)
            {
                ItemAdded(this, new ListChangedEventArgs<T> { item = item });
            }
            items.Add(item);
        }


        public event EventHandler<ListChangedEventArgs<T>> ItemAdded;
        public event EventHandler<ListChangedEventArgs<T>> ItemRemoved;
        public event EventHandler<ListChangedEventArgs<T>> ItemRangeAdded;
        public event EventHandler<ListChangedEventArgs<T>> ItemRangeRemoved;

        public event EventHandler<EventArgs> ItemsCleared;

        /// <summary>
        /// Clears first, then raises ItemsCleared, so handlers already see an empty list.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            if (ItemsCleared != null)
            {
                ItemsCleared(this, new EventArgs());
            }
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Checks Contains first so ItemRemoved fires only when something was actually removed;
        /// with duplicates only the first match goes, and the event still fires once.
        /// </summary>
        public bool Remove(T item)
        {

            if (items.Contains(item))
            {
                bool flag = items.Remove(item);
                if (ItemRemoved != null)
                {
                    ItemRemoved(this, new ListChangedEventArgs<T> { item = item });
                }
                return flag;

            }
            return false;

        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public bool IsReadOnly
        {
            get { return false; }
        }


        /// <summary>
        /// Adds a materialized copy of the given items, then raises ItemRangeAdded with the
        /// original list as its collection; an empty list adds nothing and raises nothing.
        /// </summary>
        public void AddRange(List<T> collection)
        {
            items.AddRange(collection.ToList());
            if (collection.Count > 0 && ItemRangeAdded != null)
            {
                ItemRangeAdded(this, new ListChangedEventArgs<T> { collection=collection});
            }
        }


        public void RemoveRange(List<T> collection)
        {
            // Rebuilds the list without the given items, keeping any duplicates among the rest, so
            // items become a new instance. It fires even if none of the given items were present.
            items = items.Where(i => !collection.Contains(i)).ToList();            
            if (collection.Count > 0 && ItemRangeRemoved != null)
            {
                ItemRangeRemoved(this, new ListChangedEventArgs<T> { collection = collection });
            }
        }

    }

    /// <summary>
    /// Carries either one item, for single adds and removals, or a collection, for range
    /// operations; the other property stays at its default.
    /// </summary>
    public class ListChangedEventArgs<T> : EventArgs
    {
        public T item { get; set; }
        public IEnumerable<T> collection { get; set; }

    }
}

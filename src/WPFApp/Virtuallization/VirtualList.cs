/*
 * A fixed-length, read-only list that asks an IObjectGenerator to build each item only on the
 * item's first read and keeps it in an array. The array's length is taken from the generator's
 * Count once, in the constructor, and is the list's Count from then on. Every read path (the two
 * indexers, enumeration and both CopyTo methods) goes through the typed indexer, so they all fill
 * the same cache. IndexOf and Contains search only items already built. Every member that would
 * change the list throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace WPFApp.Virtuallization
{
    /// <summary>
    /// A read-only list whose items the generator creates only when they are first read, so a
    /// virtualized ItemsControl bound to it builds just the rows it shows.
    /// </summary>
    public class VirtualList<T> : IList<T>, IList where T : class
    {
        private readonly IObjectGenerator<T> generator;

        /// <summary>
        /// One slot per item. A null slot means the item has not been built yet.
        /// </summary>
        private readonly T[] cache;

        public VirtualList(IObjectGenerator<T> generator)
        {
            this.generator = generator;
            // The generator's Count is read here only, so a later change in it does not change
            // this list's length.
            cache = new T[generator.Count];
        }

        public T this[int index]
        {
            get
            {
                // Builds the item on the first read and stores it, so later reads return the same
                // object. If the generator returns null, the slot stays empty and the generator is
                // called again on the next read.
                return cache[index] ?? (cache[index] = generator.CreateObject(index));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        public int Count
        {
            get { return cache.Length; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsFixedSize
        {
            get { return true; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Array.IndexOf compares only the cache, so an item the generator would build but has not
        /// built yet is not found.
        /// </summary>
        public int IndexOf(T item)
        {
            return Array.IndexOf(cache, item);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as T);
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as T);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Reads through the indexer, so copying builds every item. The target array must have
            // Count free slots from arrayIndex on, or the write throws.
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerating to the end builds and caches every item in index order.
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item) { throw new NotSupportedException(); }
        int IList.Add(object value) { throw new NotSupportedException(); }
        public void Insert(int index, T item) { throw new NotSupportedException(); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        public bool Remove(T item) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
    }
}

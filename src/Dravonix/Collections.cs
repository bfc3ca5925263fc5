using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// A pool of reusable objects, so hot paths make no garbage.
    /// </summary>
    public static class ObjectPool<T> where T : class, new()
    {
        private static readonly Stack<T> free = new Stack<T>();

        public static T Alloc()
        {
            return free.Count > 0 ? free.Pop() : new T();
        }

        public static void Dealloc(T item)
        {
            free.Push(item);
        }
    }

    /// <summary>
    /// A pooled list for a using block: Dispose empties it and gives it back.
    /// </summary>
    public class TempList<T> : List<T>, IDisposable
    {
        public static TempList<T> Alloc()
        {
            return ObjectPool<TempList<T>>.Alloc();
        }

        public void Dispose()
        {
            Clear();
            ObjectPool<TempList<T>>.Dealloc(this);
        }
    }

    public static class CollectionUtils
    {
        /// <summary>
        /// The item at the index, or the default when the index is outside the list.
        /// </summary>
        public static T GetItemEx<T>(this IList<T> list, int index)
        {
            return list != null && index >= 0 && index < list.Count ? list[index] : default(T);
        }

        public static void Fill(int[,] array, int value)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    array[i, j] = value;
                }
            }
        }
    }

    /// <summary>
    /// A small dictionary that enumerates in the order keys were added, so fight logic that walks
    /// it gives the same result on every machine.
    /// </summary>
    public class DataSimpleDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly List<KeyValuePair<TKey, TValue>> items = new List<KeyValuePair<TKey, TValue>>();
        private readonly IEqualityComparer<TKey> comparer;

        public DataSimpleDictionary(IEqualityComparer<TKey> comparer)
        {
            this.comparer = comparer;
        }

        private int IndexOf(TKey key)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (comparer.Equals(items[i].Key, key))
                {
                    return i;
                }
            }
            return -1;
        }

        public void Add(TKey key, TValue value)
        {
            if (IndexOf(key) >= 0)
            {
                throw new ArgumentException("Key already added: " + key);
            }
            items.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public TValue this[TKey key]
        {
            get
            {
                int i = IndexOf(key);
                if (i < 0)
                {
                    throw new KeyNotFoundException(key.ToString());
                }
                return items[i].Value;
            }
            set
            {
                int i = IndexOf(key);
                if (i < 0)
                {
                    items.Add(new KeyValuePair<TKey, TValue>(key, value));
                }
                else
                {
                    items[i] = new KeyValuePair<TKey, TValue>(key, value);
                }
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

/*
 * Two object pools that keep released items on a stack and hand them back before creating new
 * ones; the creator handles construction and activation. The second pool keeps a separate stack
 * per key.
 */
using System.Collections.Generic;

namespace Common.Pool
{
    /// <summary>
    /// 对象池：Create优先重用回收的对象，Release回收
    /// </summary>
    public class Pool<T>
    {
        private PoolItemCreator<T> mCreator;
        private Stack<T> mItems = new Stack<T>();

        public Pool(PoolItemCreator<T> creator)
        {
            mCreator = creator;
        }

        /// <summary>
        /// Retain is called only for reused items. The most recently released item comes back
        /// first, and Pool never calls Clean.
        /// </summary>
        public T Create()
        {
            if (mItems.Count == 0)
            {
                return mCreator.Create();
            }
            T item = mItems.Pop();
            mCreator.Retain(item);
            return item;
        }

        /// <summary>
        /// Releasing the same item twice pushes it twice, so two later Create calls would both
        /// return it.
        /// </summary>
        public void Release(T item)
        {
            mCreator.Release(item);
            mItems.Push(item);
        }
    }

    /// <summary>
    /// 按键区分的对象池
    /// </summary>
    public class Pool<K, V>
    {
        private PoolItemCreator<K, V> mCreator;
        private Dictionary<K, Stack<V>> mItems = new Dictionary<K, Stack<V>>();

        public Pool(PoolItemCreator<K, V> creator)
        {
            mCreator = creator;
        }

        public V Create(K key)
        {
            Stack<V> items;
            // A key that has never been released has no stack yet. Create still works for it by
            // making a new value; only Release creates the stack.
            if (!mItems.TryGetValue(key, out items) || items.Count == 0)
            {
                return mCreator.Create(key);
            }
            V value = items.Pop();
            mCreator.Retain(key, value);
            return value;
        }

        public void Release(K key, V value)
        {
            Stack<V> items;
            if (!mItems.TryGetValue(key, out items))
            {
                items = new Stack<V>();
                mItems.Add(key, items);
            }
            mCreator.Release(key, value);
            items.Push(value);
        }
    }
}

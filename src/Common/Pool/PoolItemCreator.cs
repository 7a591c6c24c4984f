/*
 * Hooks a Pool calls on its items: Create makes an item when none is free, Retain prepares a
 * reused one, and Release readies one for storage. Clean is for destroying an item, and Pool
 * itself never calls it. The keyed form passes the key with every call.
 */
namespace Common.Pool
{
    /// <summary>
    /// 池对象的创建者：Create新建，Retain重用，Release回收，Clean销毁
    /// </summary>
    public abstract class PoolItemCreator<T>
    {
        public abstract T Create();
        public abstract void Retain(T item);
        public abstract void Release(T item);
        public abstract void Clean(T item);
    }

    /// <summary>
    /// 按键区分的池对象的创建者
    /// </summary>
    public abstract class PoolItemCreator<K, V>
    {
        public abstract V Create(K key);
        public abstract void Retain(K key, V value);
        public abstract void Release(K key, V value);
        public abstract void Clean(K key, V value);
    }
}

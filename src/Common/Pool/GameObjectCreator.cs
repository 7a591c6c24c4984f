/*
 * Creator for GameObject pools. New items are instances of one prefab, reused items are
 * reactivated, released items are deactivated rather than destroyed, and Clean destroys an item.
 */
using UnityEngine;

namespace Common.Pool
{
    /// <summary>
    /// 按预设创建GameObject，回收时隐藏
    /// </summary>
    public class GameObjectCreator : PoolItemCreator<GameObject>
    {
        private GameObject mPrefab;

        public GameObjectCreator(GameObject prefab)
        {
            mPrefab = prefab;
        }

        /// <summary>
        /// Pool does not call Retain on fresh items, so a new instance starts with the same active
        /// state as the prefab.
        /// </summary>
        public override GameObject Create()
        {
            return Object.Instantiate(mPrefab);
        }

        public override void Retain(GameObject item)
        {
            item.SetActive(true);
        }

        public override void Release(GameObject item)
        {
            item.SetActive(false);
        }

        public override void Clean(GameObject item)
        {
            Object.Destroy(item);
        }
    }
}

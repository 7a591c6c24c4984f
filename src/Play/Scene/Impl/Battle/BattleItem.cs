/*
 * A pickup item wraps an instantiated prefab with a type, a fixed 0.5 radius and a position. Items
 * come from, and go back to, a static pool keyed by item type, so a released item is reused only
 * for the same type. BattleItemCreator supplies the pool's create, show, hide and destroy steps.
 */
using Common.Pool;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{

    /**
     * 道具
     * */
    public class BattleItem
    {
        //道具对象池
        private static Pool<int, BattleItem> mItemPool = new Pool<int, BattleItem>(new BattleItemCreator());

        public BattleItem(int itemType, GameObject gameObject)
        {
            ItemType = itemType;
            ResGameObject = gameObject;
            ResTransform = gameObject.transform;
            Radius = .5f;
        }

        /** 道具类型 */
        public int ItemType { get; private set; }

        public GameObject ResGameObject { get; private set; }

        public Transform ResTransform { get; private set; }

        /** 半径 */
        public float Radius { get; private set; }

        public Vector2 Position
        {
            get
            {
                // Reading drops the transform's z; writing a Vector2 sets z to 0.
                return ResTransform.position;
            }
            set
            {
                ResTransform.position = value;
            }
        }

        /// <summary>
        /// Reached through the pool's Clean step; the item is unusable afterwards.
        /// </summary>
        public void Dispose()
        {
            GameObject.Destroy(ResGameObject);
            ResGameObject = null;
            ResTransform = null;
        }

        /// <summary>
        /// 创建一个道具
        /// </summary>
        /// <param name="key">道具类型</param>
        /// <returns>BattleItem</returns>
        public static BattleItem Create(int key)
        {
            return mItemPool.Create(key);
        }

        /// <summary>
        /// 释放一个道具
        /// <para>item 道具对象</para>
        /// <returns>void</returns>
        /// </summary>
        public static void Release(BattleItem item)
        {
            mItemPool.Release(item.ItemType, item);
        }

    }
}

/*
 * Keeps one GameObject pool per battle item type, each making instances of that type's effect
 * prefab from Resources. Init must run before Create or Realse, since both look up the pool by
 * type.
 */
using Common.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    /// <summary>
    /// 道具特效对象池
    /// </summary>
    public class ItemTriggerEffectPool
    {
        /// <summary>
        /// 各道具类型的特效资源
        /// </summary>
        private static Dictionary<int, string> RES_PATHS = new Dictionary<int, string>
        {
            { BattleItemType.FIRE, "battle/effect_fire" },
            { BattleItemType.RING, "battle/effect_ring" },
            { BattleItemType.LINE, "battle/effect_line" },
            { BattleItemType.SPEED, "battle/effect_speed" },
        };

        /// <summary>
        /// 各道具类型的对象池
        /// </summary>
        private static Dictionary<int, Pool<GameObject>> mPools;

        /// <summary>
        /// 初始化（只创建一次对象池）
        /// </summary>
        public static void Init()
        {
            // Later calls return early, keeping the existing pools and their stored effects.
            if (mPools != null) return;

            mPools = new Dictionary<int, Pool<GameObject>>(RES_PATHS.Count);
            foreach (var item in RES_PATHS)
            {
                // Each prefab is loaded once here. A missing resource loads as null and only fails
                // when Create first instantiates it.
                mPools.Add(item.Key, new Pool<GameObject>(new GameObjectCreator(Resources.Load<GameObject>(item.Value))));
            }
        }

        /// <summary>
        /// 创建特效
        /// </summary>
        public static GameObject Create(int itemType)
        {
            // An unlisted type throws KeyNotFoundException, and any call before Init fails on the
            // null dictionary.
            return mPools[itemType].Create();
        }

        /// <summary>
        /// 回收特效
        /// </summary>
        public static void Realse(int itemType, GameObject go)
        {
            // An effect must be released under the type it was created with; otherwise it lands in
            // another type's pool and is handed out as that type's effect.
            mPools[itemType].Release(go);
        }
    }
}

/*
 * Pool callbacks for BattleItem, keyed by item type. The constructor loads one prefab for each of
 * FIRE, RING, LINE and SPEED. Create instantiates a fresh copy for the key, Retain and Release
 * show and hide it, and Clean destroys it.
 */
using Common.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class BattleItemCreator : PoolItemCreator<int, BattleItem>
    {

        private Dictionary<int, GameObject> mResMapping;

        public BattleItemCreator()
        {
            mResMapping = new Dictionary<int, GameObject>(10);
            // Dictionary.Add throws if two item type constants share a value.
            mResMapping.Add(BattleItemType.FIRE, Resources.Load<GameObject>("battle/item_fire"));
            mResMapping.Add(BattleItemType.RING, Resources.Load<GameObject>("battle/item_ring"));
            mResMapping.Add(BattleItemType.LINE, Resources.Load<GameObject>("battle/item_line"));
            mResMapping.Add(BattleItemType.SPEED, Resources.Load<GameObject>("battle/item_speed"));
        }

        public override BattleItem Create(int key)
        {
            // The indexer throws KeyNotFoundException for a type with no loaded prefab.
            GameObject res = mResMapping[key];
            return new BattleItem(key, Object.Instantiate(res));
        }

        public override void Retain(int key, BattleItem value)
        {
            value.ResGameObject.SetActive(true);
        }

        public override void Release(int key, BattleItem value)
        {
            value.ResGameObject.SetActive(false);
        }

        public override void Clean(int key, BattleItem value)
        {
            value.Dispose();
        }

    }
}

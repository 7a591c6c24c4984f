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
            mResMapping.Add(1, Resources.Load<GameObject>("battle/item_fire"));
            mResMapping.Add(2, Resources.Load<GameObject>("battle/item_ring"));
            mResMapping.Add(3, Resources.Load<GameObject>("battle/item_line"));
            mResMapping.Add(4, Resources.Load<GameObject>("battle/item_speed"));
        }

        public override BattleItem Create(int key)
        {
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

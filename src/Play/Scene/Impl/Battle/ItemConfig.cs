/*
 * Immutable pair of a level ID and a cost, both set once in the constructor.
 */
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class ItemConfig
    {

        public ItemConfig(int levelId, int cost)
        {
            LevelId = levelId;
            Cost = cost;
        }

        public int LevelId { get; private set; }

        public int Cost { get; private set; }

    }
}

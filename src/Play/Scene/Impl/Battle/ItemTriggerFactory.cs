/*
 * Maps a battle item type to a new trigger of the matching ItemTrigger subclass, returning a fresh
 * instance on every call.
 */
namespace Play.Scene.Impl.Battle
{
    /// <summary>
    /// 道具触发器工厂
    /// </summary>
    public class ItemTriggerFactory
    {
        /// <summary>
        /// 创建道具类型对应的触发器
        /// </summary>
        public static ItemTrigger CreateItemTrigger(int itemType)
        {
            switch (itemType)
            {
                case BattleItemType.FIRE: return new ItemTrigger_Fire();
                case BattleItemType.RING: return new ItemTrigger_Ring();
                case BattleItemType.LINE: return new ItemTrigger_Line();
                case BattleItemType.SPEED: return new ItemTrigger_Speed();
            }
            // Any other type returns null, so callers must check the result before using it.
            return null;
        }
    }
}

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 道具类型
	/// </summary>
    public class BattleItemType
    {
        /// <summary>
        /// 点赞火焰
        /// </summary>
        public const int FIRE = 1;

        /// <summary>
        /// 冲击波
        /// </summary>
        public const int RING = 2;

        /// <summary>
        /// 激光
        /// </summary>
        public const int LINE = 3;

        /// <summary>
        /// 加速
        /// </summary>
        public const int SPEED = 4;

        /// <summary>
        /// 所有道具类型
        /// </summary>
        private static int[] mAllTypes = new int[] { FIRE, RING, LINE, SPEED };

        /// <summary>
        /// 获取所有道具类型
        /// </summary>
        public static int[] GetAllTypes()
        {
            return mAllTypes;
        }
    }
}

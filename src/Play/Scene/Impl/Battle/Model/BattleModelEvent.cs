namespace Play.Scene.Impl.Battle.Model
{
	/// <summary>
	/// 战斗事件
	/// </summary>
    public class BattleModelEvent
    {
        /// <summary>
        /// 增加金币
        /// </summary>
        public const string ADD_COIN = "add coin";

        /// <summary>
        /// 增加得分
        /// </summary>
        public const string ADD_SCORE = "add score";

    }
}

using Common.Event;

namespace Play.Scene.Impl.Battle.Model
{
    /// <summary>
    /// 战斗数据
    /// </summary>
    public class BattleModel : EventDispatcher
    {
        /// <summary>
        /// 捡到的游戏币
        /// </summary>
        public int Coin { get; private set; }

        /// <summary>
        /// 得分
        /// </summary>
        public int Score { get; private set; }

        /// <summary>
        /// 战斗时间(秒)
        /// </summary>
        public float Time { get; set; }

        /// <summary>
        /// 增加一个游戏币
        /// </summary>
        public void AddCoin()
        {
            Coin++;
            Dispatch(BattleModelEvent.ADD_COIN);
        }

        /// <summary>
        /// 增加得分
        /// </summary>
        public void AddScore(int score)
        {
            Score += score;
            Dispatch(BattleModelEvent.ADD_SCORE);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            Coin = 0;
            Score = 0;
            Time = 0;
        }
    }
}

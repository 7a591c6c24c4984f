/*
 * End-of-battle panel loaded from "ui/battleendpanel". Its constructor fills the score, time and
 * coin texts. The restart button raises an event that callers subscribe to through
 * AddRestartListener and leave through RemoveRestartListener.
 */
using Common.UI;
using UI;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play.Scene.Impl.Battle
{
    /// <summary>
    /// 战斗结算界面
    /// </summary>
    public class BattleEndPanel : UIBase
    {
        /// <summary>
        /// 重新开始事件
        /// </summary>
        private UnityEvent mRestartEvent = new UnityEvent();

        /// <summary>
        /// 构造方法
        /// </summary>
        public BattleEndPanel(int score, float time, int coin) : base("ui/battleendpanel")
        {
            // The time is truncated to whole seconds and shown as minutes and seconds: 125.7
            // becomes 125, which prints "02:05". The d2 format only sets a minimum width, so 6000
            // seconds prints "100:00".
            int seconds = (int)time;
            ResTransform.Find("TxtScore").GetComponent<Text>().text = score.ToString();
            ResTransform.Find("TxtTime").GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}", seconds / 60, seconds % 60);
            // A coin count of 3 prints as "+3".
            ResTransform.Find("TxtCoin").GetComponent<Text>().text = "+" + coin;
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // The button is bound to this panel's event rather than to any one listener, so
            // listeners added or removed later still take effect on the next click.
            ButtonClickTrigger.Get(ResTransform.Find("BtnRestart").gameObject).AddClickListener(mRestartEvent.Invoke);
        }

        /// <summary>
        /// 添加重新开始侦听
        /// </summary>
        public void AddRestartListener(UnityAction action)
        {
            mRestartEvent.AddListener(action);
        }

        /// <summary>
        /// 移除重新开始侦听
        /// </summary>
        public void RemoveRestartListener(UnityAction action)
        {
            mRestartEvent.RemoveListener(action);
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show()
        {
            UIManager.Instance.AddUI(this, 3);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            UIManager.Instance.RemoveUI(this, true);
        }
    }
}

/*
 * Main menu panel loaded from "ui/mainpanel". It builds an UpgradeItem for each of four named
 * children, refreshes all of them after any upgrade button click, and loads the battle scene from
 * the start button. Show adds it to UIManager with the value 1.
 */
using Common.UI;
using Play.Main.Upgradge;
using UI;

namespace Play.Main
{
    /// <summary>
    /// 主界面
    /// </summary>
    public class MainPanel : UIBase
    {
        /// <summary>
        /// 升级项
        /// </summary>
        private UpgradeItem[] mUpgradeItems;

        /// <summary>
        /// 构造方法
        /// </summary>
        public MainPanel() : base("ui/mainpanel") { }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // 升级项
            mUpgradeItems = new UpgradeItem[]
            {
                new FireUpgradeItem(ResTransform.Find("Fire").gameObject),
                new RingUpgradeItem(ResTransform.Find("Ring").gameObject),
                new LineUpgradeItem(ResTransform.Find("Line").gameObject),
                new SpeedUpgradeItem(ResTransform.Find("Speed").gameObject),
            };

            // 升级后刷新所有升级项（在升级项自身的侦听之后）
            foreach (string name in new string[] { "Fire", "Ring", "Line", "Speed" })
            {
                // Get returns the button's existing trigger, and UnityEvent calls listeners in the
                // order they were added. This refresh therefore relies on the UpgradeItem objects
                // above being built first.
                ButtonClickTrigger.Get(ResTransform.Find(name + "/BtnUpgrade").gameObject).AddClickListener(OnClickUpgrade);
            }

            // 开始游戏
            ButtonClickTrigger.Get(ResTransform.Find("BtnStart").gameObject).AddClickListener(OnClickStart);
        }

        /// <summary>
        /// 刷新所有升级项
        /// </summary>
        private void OnClickUpgrade()
        {
            for (int i = 0; i < mUpgradeItems.Length; ++i)
            {
                // Every item is refreshed, whichever button was clicked.
                mUpgradeItems[i].Update();
            }
        }

        /// <summary>
        /// 进入战斗场景
        /// </summary>
        private void OnClickStart()
        {
            SceneLoader.Instance.LoadScene("battle");
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show()
        {
            UIManager.Instance.AddUI(this, 1);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Play.Scene.Impl.Battle
{
    /// <summary>
    /// 战斗主界面
    /// </summary>
    public class BattlePanel : UI.UIBase
    {
        // 动画状态
        private static int SHOW = Animator.StringToHash("Base Layer.Show");
        private static int CLOSE = Animator.StringToHash("Base Layer.Close");

        /// <summary>
        /// 剩余时间
        /// </summary>
        private Text mTxtTime;

        /// <summary>
        /// 角色动画
        /// </summary>
        private Animator mAnimator;

        /// <summary>
        /// 当前分数
        /// </summary>
        private Text mTxtScore;

        /// <summary>
        /// 捡到的游戏币
        /// </summary>
        private Text mTxtCoin;

        /// <summary>
        /// 提示图
        /// </summary>
        private GameObject mSwipeTips;

        /// <summary>
        /// 构造方法
        /// </summary>
        public BattlePanel() : base("ui/battlepanel") { }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // 挂点
            mAnimator = ResTransform.Find("Container").GetComponent<Animator>();
            mTxtTime = ResTransform.Find("Container/TxtTime").GetComponent<Text>();
            mTxtScore = ResTransform.Find("Container/TxtScore").GetComponent<Text>();
            mTxtCoin = ResTransform.Find("Container/TxtCoin").GetComponent<Text>();
            mSwipeTips = ResTransform.Find("Text").gameObject;
            mSwipeTips.SetActive(false);

            // 默认显示为 00:00
            SetTime(0);
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="time"></param>
        public void SetTime(int time)
        {
            mTxtTime.text = string.Format("{0:d2}:{1:d2}", time / 60, time % 60);
        }

        /// <summary>
        /// 设置分数
        /// </summary>
        /// <param name="score"></param>
        public void SetScore(int score)
        {
            mTxtScore.text = score.ToString();
        }

        /// <summary>
        /// 设置金币
        /// </summary>
        /// <param name="coin"></param>
        public void SetCoin(int coin)
        {
            mTxtCoin.text = "+" + coin;
        }

        /// <summary>
        /// 显示战斗提示界面
        /// </summary>
        /// <param name="enable"></param>
        public void EnableSwipeTips(bool enable)
        {
            mSwipeTips.SetActive(enable);
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show()
        {
            mAnimator.Play(SHOW);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            mAnimator.Play(CLOSE);
        }
    }
}

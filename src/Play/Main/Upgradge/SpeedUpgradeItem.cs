/*
 * Shows the speed item's upgrade card: the time value for the current and the next level, each
 * with one decimal and an "s" suffix. Unlike the range cards, it shows no percent and does not
 * read the level 0 config.
 */
using Play.Scene.Impl.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace Play.Main.Upgradge
{
    public class SpeedUpgradeItem : UpgradeItem
    {
        private Text mTxtTimeFrom;
        private GameObject mTimeArrow;
        private Text mTxtTimeTo;

        public SpeedUpgradeItem(GameObject gameObject) : base(BattleItemType.SPEED, gameObject)
        {

        }

        protected override void Init()
        {
            mTxtTimeFrom = transform.Find("TxtTimeFrom").GetComponent<Text>();
            mTimeArrow = transform.Find("TimeTo").gameObject;
            mTxtTimeTo = transform.Find("TxtTimeTo").GetComponent<Text>();

            // This comes after the lookups, because base.Init refreshes the card through OnUpdate.
            base.Init();
        }

        protected override void OnUpdate(int curLevel, ItemConfig curConfig, ItemConfig nextConfig)
        {
            BattleSpeedConfig config1 = (BattleSpeedConfig)curConfig;
            BattleSpeedConfig config2 = (BattleSpeedConfig)nextConfig;

            mTxtTimeFrom.text = string.Format("{0:0.0}s", config1.Time);
            mTxtTimeTo.text = string.Format("{0:0.0}s", config2.Time);
        }

        protected override void OnHightestLevelUpdate()
        {
            mTimeArrow.SetActive(false);
            mTxtTimeTo.gameObject.SetActive(false);
        }
    }
}

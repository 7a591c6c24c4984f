/*
 * Shows the fire item's upgrade card, with the current and next-level range and time taken from
 * the level configs. The base constructor runs Init, which binds the labels and arrows and then
 * refreshes the card through base.Init. UpgradeItem.Update then calls OnUpdate with the current
 * and next config, or calls OnHightestLevelUpdate once the top level is reached.
 */
using Play.Scene.Impl.Battle;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play.Main.Upgradge
{
    public class FireUpgradeItem : UpgradeItem
    {
        private Text mTxtRangeFrom;
        private GameObject mRangeArrow;
        private Text mTxtRangeTo;

        private Text mTxtTimeFrom;
        private GameObject mTimeArrow;
        private Text mTxtTimeTo;

        public FireUpgradeItem(GameObject gameObject) : base(BattleItemType.FIRE, gameObject)
        {

        }

        protected override void Init()
        {
            mTxtRangeFrom = transform.Find("TxtRangeFrom").GetComponent<Text>();
            mRangeArrow = transform.Find("RangeTo").gameObject;
            mTxtRangeTo = transform.Find("TxtRangeTo").GetComponent<Text>();

            mTxtTimeFrom = transform.Find("TxtTimeFrom").GetComponent<Text>();
            mTimeArrow = transform.Find("TimeTo").gameObject;
            mTxtTimeTo = transform.Find("TxtTimeTo").GetComponent<Text>();

            // This must come last, because base.Init calls Update, which reaches OnUpdate and uses
            // the fields bound above.
            base.Init();
        }

        protected override void OnUpdate(int curLevel, ItemConfig curConfig, ItemConfig nextConfig)
        {
            // Range is shown as a percent gain over the level 0 config. For example, a base of 2.0
            // and a current range of 2.5 give 100*0.5/2 = 25, shown as "25%".
            BattleFireConfig baseConfig = (BattleFireConfig)BattleItemConfig.GetLevelConfig(itemType, 0);
            BattleFireConfig config1 = (BattleFireConfig)curConfig;
            BattleFireConfig config2 = (BattleFireConfig)nextConfig;

            if(curLevel == 0)
                mTxtRangeFrom.text =  "+0%";
            else
                mTxtRangeFrom.text = string.Format("{0}%", (int)Math.Round(100 * (config1.Range - baseConfig.Range) / baseConfig.Range));

            // Time is shown with one decimal, so 1.5 becomes "1.5s" and 2 becomes "2.0s".
            mTxtTimeFrom.text = string.Format("{0:0.0}s", config1.Time);
            mTxtRangeTo.text = string.Format("{0}%", (int)Math.Round(100 * (config2.Range - baseConfig.Range) / baseConfig.Range));
            mTxtTimeTo.text = string.Format("{0:0.0}s", config2.Time);
        }

        protected override void OnHightestLevelUpdate()
        {
            // At the top level there is no next value, so both arrows and both target texts are
            // hidden.
            mRangeArrow.SetActive(false);
            mTxtRangeTo.gameObject.SetActive(false);
            mTimeArrow.SetActive(false);
            mTxtTimeTo.gameObject.SetActive(false);
        }
    }
}

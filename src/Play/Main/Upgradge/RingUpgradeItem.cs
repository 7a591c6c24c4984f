/*
 * Shows the ring item's upgrade card with a range figure only: the current and next level's range
 * as a percent gain over the level 0 config. Init binds the three objects before base.Init runs
 * the first refresh.
 */
using Play.Scene.Impl.Battle;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play.Main.Upgradge
{
    public class RingUpgradeItem : UpgradeItem
    {
        private Text mTxtRangeFrom;
        private GameObject mRangeArrow;
        private Text mTxtRangeTo;

        public RingUpgradeItem(GameObject gameObject) : base(BattleItemType.RING, gameObject)
        {

        }

        protected override void Init()
        {
            mTxtRangeFrom = transform.Find("TxtRangeFrom").GetComponent<Text>();
            mRangeArrow = transform.Find("RangeTo").gameObject;
            mTxtRangeTo = transform.Find("TxtRangeTo").GetComponent<Text>();

            // This call is last because it triggers Update and OnUpdate, which need the labels
            // bound above.
            base.Init();
        }

        protected override void OnUpdate(int curLevel, ItemConfig curConfig, ItemConfig nextConfig)
        {
            BattleRingConfig baseConfig = (BattleRingConfig)BattleItemConfig.GetLevelConfig(itemType, 0);
            BattleRingConfig config1 = (BattleRingConfig)curConfig;
            BattleRingConfig config2 = (BattleRingConfig)nextConfig;

            if (curLevel == 0)
                mTxtRangeFrom.text = "+0%";
            else
                mTxtRangeFrom.text = string.Format("{0}%", (int)Math.Round(100 * (config1.Range - baseConfig.Range) / baseConfig.Range));

            // For example, a base of 1.0 and a next range of 1.25 give 100*0.25/1 = 25, shown as
            // "25%".
            mTxtRangeTo.text = string.Format("{0}%", (int)Math.Round(100 * (config2.Range - baseConfig.Range) / baseConfig.Range));
        }

        protected override void OnHightestLevelUpdate()
        {
            // This card has only the range arrow and target, so those are all that get hidden at
            // the top level.
            mRangeArrow.SetActive(false);
            mTxtRangeTo.gameObject.SetActive(false);
        }
    }
}

/*
 * Shows the line item's upgrade card: range as a percent gain over level 0, and count, for the
 * current level and the next one. Init binds the labels and arrows, then base.Init wires the
 * button and runs Update. Update passes the current and next configs to OnUpdate, or calls
 * OnHightestLevelUpdate when no next level exists.
 */
using Play.Scene.Impl.Battle;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play.Main.Upgradge
{
    public class LineUpgradeItem : UpgradeItem
    {
        private Text mTxtRangeFrom;
        private GameObject mRangeArrow;
        private Text mTxtRangeTo;

        private Text mTxtCountFrom;
        private GameObject mCountArrow;
        private Text mTxtCountTo;

        public LineUpgradeItem(GameObject gameObject) : base(BattleItemType.LINE, gameObject)
        {

        }

        protected override void Init()
        {
            mTxtRangeFrom = transform.Find("TxtRangeFrom").GetComponent<Text>();
            mRangeArrow = transform.Find("RangeTo").gameObject;
            mTxtRangeTo = transform.Find("TxtRangeTo").GetComponent<Text>();

            mTxtCountFrom = transform.Find("TxtCountFrom").GetComponent<Text>();
            mCountArrow = transform.Find("CountTo").gameObject;
            mTxtCountTo = transform.Find("TxtCountTo").GetComponent<Text>();

            // This stays after the lookups, since base.Init ends in Update and so in OnUpdate,
            // which writes to these labels.
            base.Init();
        }

        protected override void OnUpdate(int curLevel, ItemConfig curConfig, ItemConfig nextConfig)
        {
            // These casts throw InvalidCastException if the configs for this item type are not
            // BattleLineConfig.
            BattleLineConfig baseConfig = (BattleLineConfig)BattleItemConfig.GetLevelConfig(itemType, 0);
            BattleLineConfig config1 = (BattleLineConfig)curConfig;
            BattleLineConfig config2 = (BattleLineConfig)nextConfig;

            // Level 0 is the base itself, so its gain is written as "+0%". Other levels get no
            // plus sign; for example, a base of 3.0 and a level range of 3.6 give "20%".
            if (curLevel == 0)
                mTxtRangeFrom.text = "+0%";
            else
                mTxtRangeFrom.text = string.Format("{0}%", (int)Math.Round(100 * (config1.Range - baseConfig.Range) / baseConfig.Range));

            mTxtCountFrom.text = string.Format("{0}", config1.Count);
            mTxtRangeTo.text = string.Format("{0}%", (int)Math.Round(100 * (config2.Range - baseConfig.Range) / baseConfig.Range));
            mTxtCountTo.text = string.Format("{0}", config2.Count);
        }

        protected override void OnHightestLevelUpdate()
        {
            mRangeArrow.SetActive(false);
            mTxtRangeTo.gameObject.SetActive(false);
            mCountArrow.SetActive(false);
            mTxtCountTo.gameObject.SetActive(false);
        }
    }
}

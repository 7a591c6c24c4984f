/*
 * Base class for one upgrade card bound to a UI object. It finds the upgrade button and its coin
 * label, then shows either the next level's cost or the top-level state, reading levels and coins
 * from LocalStore and costs from BattleItemConfig. The constructor calls the virtual Init, so a
 * subclass's Init runs before that subclass's constructor body. Subclasses bind their own labels
 * first, then call base.Init, which wires the click and calls Update.
 */
using Common.UI;
using Play.Scene.Impl.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace Play.Main.Upgradge
{
    public class UpgradeItem
    {
        protected int itemType;
        protected GameObject gameObject;
        protected Transform transform;
        protected GameObject btnUpgrade;
        protected Text txtCoin;

        public UpgradeItem(int itemType, GameObject gameObject)
        {
            this.itemType = itemType;
            this.gameObject = gameObject;
            this.transform = gameObject.transform;

            Init();
        }

        protected virtual void Init()
        {
            btnUpgrade = transform.Find("BtnUpgrade").gameObject;
            txtCoin = transform.Find("BtnUpgrade/TxtCoin").GetComponent<Text>();

            ButtonClickTrigger.Get(btnUpgrade).AddClickListener(OnClickUpgrade);

            Update();
        }

        private void OnClickUpgrade()
        {
            // Buying level+1 needs Coin >= its cost. For example, 100 coins and a cost of 80 leave
            // 20, while 70 coins change nothing. The card is not redrawn here; Update shows the
            // new level when it next runs.
            int level = LocalStore.GetLevel(itemType);
            ItemConfig itemConfig = BattleItemConfig.GetLevelConfig(itemType, level + 1);

            if(LocalStore.Coin >= itemConfig.Cost)
            {
                LocalStore.SetLevel(itemType, level + 1);
                LocalStore.Coin -= itemConfig.Cost;
            }
        }

        public void Update()
        {
            int count = BattleItemConfig.GetLevelCount(itemType);
            int level = LocalStore.GetLevel(itemType);
            // The stored level counts upgrades bought. Once it reaches the config's level count
            // there is no next level, so the button is hidden and subclasses hide their target
            // values.
            if (level >= count)
            {
                btnUpgrade.SetActive(false);
                OnHightestLevelUpdate();
            }
            else
            {
                btnUpgrade.SetActive(true);
                ItemConfig itemConfig = BattleItemConfig.GetLevelConfig(itemType, level + 1);
                txtCoin.text = itemConfig.Cost.ToString();

                if (LocalStore.Coin >= itemConfig.Cost)
                {
                    // Gray marks a cost the current coins cannot cover; OnClickUpgrade checks the
                    // balance again on click.
                    UIUtils.UnGrayImage(btnUpgrade.transform);
                }
                else
                {
                    UIUtils.GrayImage(btnUpgrade.transform);
                }
                OnUpdate(level, BattleItemConfig.GetLevelConfig(itemType, level), itemConfig);
            }
        }

        protected virtual void OnUpdate(int curLevel, ItemConfig curConfig, ItemConfig nextConfig)
        {

        }

        protected virtual void OnHightestLevelUpdate()
        {

        }



        public virtual void Dispose()
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
            transform = null;
        }

    }
}

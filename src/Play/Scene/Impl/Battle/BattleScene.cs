/*
 * Holds the battle's shared state: the play area, the player, enemies, items and a combined speed
 * multiplier. It also owns the event dispatcher through which its controllers follow each round.
 * The constructor builds the model, dispatcher and controllers. OnJoinScene creates the area and
 * player, subscribes the scene's handlers, runs the base join, and finally dispatches "pre start"
 * to reset for the first round. "start" hides the cursor and "finish" shows it again. Speed
 * factors are stored by key and multiplied together whenever one is added or removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Play.Scene.Impl.Battle.Model;
using Common.Event;

namespace Play.Scene.Impl.Battle
{
    public class BattleScene : SceneBase
    {
        /// <summary>
        /// 运行区域
        /// </summary>
        public Rect Rectangle { get; private set; }
        /// <summary>
        /// 我的角色
        /// </summary>
        public Player MyPlayer { get; private set; }
        /// <summary>
        /// 场上的敌人。
        /// </summary>
        public List<Enemy> Enemies { get; private set; }
        /// <summary>
        /// 场上的道具
        /// </summary>
        public List<BattleItem> BattleItems { get; private set; }
        /// <summary>
        /// 速度倍率
        /// </summary>
        public float SpeedMultiple { get; private set; }

        /// <summary>
        /// 战场事件控制器
        /// </summary>
        private EventDispatcher mEventDispatcher;
        /// <summary>
        /// Every controller built below gets this same model, so they all read and write the same
        /// round data.
        /// </summary>
        private BattleModel mModel;
        /// <summary>
        /// Holds the active speed factors by key; SpeedMultiple is their product.
        /// </summary>
        private Dictionary<int, float> mSpeedMultipleMapping;

        public BattleScene(IContext context, GameObject resGameObject) : base(context, resGameObject)
        {
            // These are initial capacities only; the lists grow past them.
            Enemies = new List<Enemy>(100);
            BattleItems = new List<BattleItem>(10);
            mSpeedMultipleMapping = new Dictionary<int, float>(10);

            SpeedMultiple = 1;
            mModel = new BattleModel();

            mEventDispatcher = new EventDispatcher();
            ItemTriggerEffectPool.Init();

            // Controllers are built here, but Rectangle and MyPlayer are set only in OnJoinScene,
            // so controllers can read them only after the join.
            AddSceneController(new BattleEnemyController(this, mModel, mEventDispatcher));
            AddSceneController(new BattlePlayerController(this, mModel, mEventDispatcher));
            AddSceneController(new BattleItemController(this, mModel, mEventDispatcher));
            AddSceneController(new BattleEndController(this, mModel, mEventDispatcher));
            AddSceneController(new BattlePanelController(this, mModel, mEventDispatcher));
            AddSceneController(new BattleTimeController(this, mModel, mEventDispatcher));
            AddSceneController(new BattleCoinController(this, mModel, mEventDispatcher));
        }

        public override void OnJoinScene()
        {
            // The area spans x 0 to 6.5 and y -0.1 to 10.5, so the player starts at its center
            // (3.25, 5.2).
            Rectangle = new Rect(0, -0.1f, 6.5f, 10.6f);
            MyPlayer = new Player();
            MyPlayer.ResTransform.position = Rectangle.center;

            mEventDispatcher.AddEventListener("pre start", OnPreStart);
            mEventDispatcher.AddEventListener("start", OnStart);
            mEventDispatcher.AddEventListener("finish", OnFinish);

            base.OnJoinScene();

            // This is dispatched after the subscriptions above and the base join, and starts the
            // first round's reset.
            mEventDispatcher.Dispatch("pre start");
        }

        private void OnPreStart(IEvent evt)
        {
            MyPlayer.ResTransform.position = Rectangle.center;
            MyPlayer.ResTransform.rotation = Quaternion.identity;
            SpeedMultiple = 1;
            // Factors from the previous round are dropped so that a restart begins at speed 1.
            mSpeedMultipleMapping.Clear();

            mModel.Reset();
        }


        private void OnStart(IEvent evt)
        {
            Cursor.visible = false;
        }

        private void OnFinish(IEvent evt)
        {
            Cursor.visible = true;
        }

        /// <summary>
        /// 添加敌人
        /// </summary>
        /// <param name="enemy"></param>
        public void AddEnemy(Enemy enemy)
        {
            Enemies.Add(enemy);
        }

        /// <summary>
        /// 移除敌人
        /// </summary>
        /// <param name="enemy"></param>
        public void RemoveEnemy(Enemy enemy)
        {
            // Removes the first matching entry; an enemy not in the list is ignored.
            Enemies.Remove(enemy);
        }

        /// <summary>
        /// 添加战斗道具
        /// </summary>
        /// <param name="item"></param>
        public void AddBattleItem(BattleItem item)
        {
            BattleItems.Add(item);
        }

        /// <summary>
        /// 移除战斗道具
        /// </summary>
        /// <param name="item"></param>
        public void RemoveBattleItem(BattleItem item)
        {
            BattleItems.Remove(item);
        }

        /// <summary>
        /// 添加速度倍率
        /// </summary>
        /// <param name="key"></param>
        /// <param name="multiple"></param>
        public void AddSpeedMultiple(int key, float multiple)
        {
            // A repeated key replaces its factor rather than stacking.
            mSpeedMultipleMapping[key] = multiple;
            UpdateSpeedMultiple();
        }

        /// <summary>
        /// 移除速度倍率
        /// </summary>
        /// <param name="key"></param>
        public void RemoveSpeedMultiple(int key)
        {
            mSpeedMultipleMapping.Remove(key);
            UpdateSpeedMultiple();
        }

        private void UpdateSpeedMultiple()
        {
            // SpeedMultiple is the product of all factors. For example, {1: 0.5, 2: 2} gives 1.0,
            // and removing key 2 then gives 0.5. With no factors left, it falls back to 1.
            if (mSpeedMultipleMapping.Count > 0)
            {
                float multiple = 1;
                foreach (var item in mSpeedMultipleMapping)
                {
                    multiple = multiple * item.Value;
                }
                SpeedMultiple = multiple;
            }
            else
            {
                SpeedMultiple = 1;
            }
        }


        public override void OnLeaveScene()
        {
            mEventDispatcher.RemoveEventListener("pre start", OnPreStart);
            mEventDispatcher.RemoveEventListener("start", OnStart);
            mEventDispatcher.RemoveEventListener("finish", OnFinish);

            base.OnLeaveScene();
        }
    }

}

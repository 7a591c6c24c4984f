/*
 * Spawns pickup items every five seconds, collects them when the player touches one and runs the
 * item triggers they start. Each Update advances active triggers first, then checks pickups, then
 * counts toward the next spawn. A pickup removes the item from the scene, starts an ItemTrigger
 * for its type at its position and returns the item to the pool. A trigger leaves mTriggers when
 * it reports completion. OnPreStart disposes triggers and releases listed items, while
 * OnLeaveScene disposes only the triggers.
 */
using Common.Event;
using Play.Scene.Impl.Battle.Model;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Play.Scene.Impl.Battle
{

    public class BattleItemController : BattleController
    {

        /** 道具生成时间间隔(秒) */
        private const float INTERVAL = 5f;

        private float mTime = 0;
        private List<ItemTrigger> mTriggers = new List<ItemTrigger>(5);
        /// <summary>
        /// Spawn weights: RING, FIRE and LINE each appear twice and SPEED once, so SPEED is picked
        /// with chance 1/7 and each other type with 2/7.
        /// </summary>
        private int[] mItemTypes = {BattleItemType.RING, BattleItemType.RING,
                            BattleItemType.FIRE, BattleItemType.FIRE,
                            BattleItemType.LINE, BattleItemType.LINE,
                            BattleItemType.SPEED};

        public BattleItemController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher)
        {
            
        }

        protected override void OnPreStart()
        {
            base.OnPreStart();
            mTime = 0;
            //立即释放道具触发器
            DisposeTrigger();
            //释放所有道具
            List<BattleItem> items = scene.BattleItems;
            // Released items are hidden by the pool, and the scene list is then emptied.
            for(int i = items.Count - 1; i >= 0; i--)
            {
                BattleItem.Release(items[i]);
            }
            items.Clear();
        }

        public override void Update(float time)
        {
            base.Update(time);
            if (!isStart)
            {
                return;
            }
            //更新触发器
            UpdateTrigger(time);
            //更新道具
            UpdateBattleItem(time);
            //显示新道具
            mTime += time;
            if(mTime >= INTERVAL)
            {
                // The timer is reset rather than reduced, so at most one item spawns per frame.
                mTime = 0;
                //生成新的道具
                ShowBattleItem();
            }
        }

        /// <summary>
        /// 显示道具
        /// </summary>
        private void ShowBattleItem()
        {
            // The integer Random.Range excludes the length, so the index runs from 0 to 6.
            BattleItem item = BattleItem.Create(mItemTypes[Random.Range(0, mItemTypes.Length)]);
            item.Position = GetRandomPosition(item.Radius);
            item.ResTransform.localScale = Vector3.zero;
            // The item becomes collectable only after it grows in; if the battle stopped
            // meanwhile, it goes back to the pool.
            item.ResTransform.DOScale(Vector3.one, 0.5f).OnComplete(() => {
                if (!isStart)
                {
                    BattleItem.Release(item);
                    return;
                }
                scene.AddBattleItem(item);
            });
        }

        /// <summary>
        /// 获取一个随机位置
        /// </summary>
        /// <param name="radius">道具半径</param>
        /// <returns>位置</returns>
        private Vector2 GetRandomPosition(float radius)
        {
            Vector2 playerPosition = scene.MyPlayer.Position;
            Rect rect = scene.Rectangle;
            // Loops until a point lies more than 2 units from the player.
            while (true)
            {
                // The lower y bound is raised by 2 more units than the radius, so items never
                // appear in the bottom 2 units of the field.
                Vector2 position = new Vector2(Random.Range(rect.xMin + radius, rect.xMax - radius), Random.Range(rect.yMin + radius + 2, rect.yMax - radius));
                if (Vector2.Distance(position, playerPosition) > 2)
                {
                    return position;
                }
            }
        }

        /// <summary>
        /// 更新道具
        /// </summary>
        private void UpdateBattleItem(float time)
        {
            //判断玩家碰到道具
            Vector2 playerPosition = scene.MyPlayer.Position;
            //玩家碰到道具立即开始道具拾取效果
            List<BattleItem> items = scene.BattleItems;
            // If RemoveBattleItem shrinks this same list, the backward walk keeps the remaining
            // indices valid.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                BattleItem item = items[i];
                // Pickup happens when the player's centre is within the 0.5 radius, i.e. the
                // squared distance is at most 0.25.
                float distance2 = item.Radius * item.Radius;
                if ((item.Position - playerPosition).sqrMagnitude <= distance2)
                {
                    //从管理器中移除
                    scene.RemoveBattleItem(item);
                    //开始事件触发器
                    StartTrigger(item.ItemType, item.Position);
                    //释放道具
                    BattleItem.Release(item);
                }
            }
        }

        /// <summary>
        /// 开始触发器
        /// </summary>
        /// <param name="itemType">道具类型</param>
        /// <param name="position">坐标</param>
        private void StartTrigger(int itemType, Vector2 position)
        {
            // The listener is attached before Start, so completion is caught even if it is
            // reported during Start.
            ItemTrigger trigger = ItemTriggerFactory.CreateItemTrigger(itemType);
            trigger.AddCompletedListener(OnTriggerCompleted);
            mTriggers.Add(trigger);
            //启动道具拾取效果
            trigger.Start(scene, position);
        }

        /// <summary>
        /// 更新触发器
        /// </summary>
        /// <param name="time">frame time(seconds)</param>
        private void UpdateTrigger(float time)
        {
            // Walks backwards, so a trigger removed by OnTriggerCompleted during its own Update
            // does not cause the next one to be skipped.
            for(int i = mTriggers.Count - 1; i >= 0; i--)
            {
                mTriggers[i].Update(time);
            }
        }

        private void OnTriggerCompleted(ItemTrigger trigger)
        {
            mTriggers.Remove(trigger);
            trigger.RemoveCompletedListener(OnTriggerCompleted);
            trigger.Dispose();
        }

        private void DisposeTrigger()
        {
            // Detaching first means OnTriggerCompleted cannot run for these triggers and change
            // mTriggers while it is being walked.
            for (int i = 0; i < mTriggers.Count; i++)
            {
                ItemTrigger trigger = mTriggers[i];
                trigger.RemoveCompletedListener(OnTriggerCompleted);
                trigger.Dispose();
            }
            mTriggers.Clear();
        }

        public override void OnLeaveScene()
        {
            DisposeTrigger();
            base.OnLeaveScene();
        }

    }
}

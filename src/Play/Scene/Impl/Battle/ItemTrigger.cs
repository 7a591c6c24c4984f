/*
 * Base class for battle item effects. Start places an effect from the pool at a position and marks
 * the trigger as running. After that, each Update calls OnUpdate and adds to an elapsed time until
 * it passes Duration; OnTimeOut then runs once. By default the time-out fires the completed event
 * at once, but subclasses can delay OnCompleted until their own animation ends. Helper methods
 * find or hit the scene's enemies inside a circle, a ring or a rectangle. All the Get methods
 * return one shared static list, so any later query from any trigger overwrites an earlier result.
 * Dispose returns the effect to the pool and clears the references the trigger held.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 道具事件
	/// </summary>
	public class ItemTriggerEvent : UnityEvent<ItemTrigger>
    {
    }

	/// <summary>
	/// 道具触发器
	/// </summary>
    public class ItemTrigger
    {
        /// <summary>
        /// 临时列表
        /// </summary>
        private static List<Enemy> TMP_LIST = new List<Enemy>(10);

        /// <summary>
        /// 当前时间
        /// </summary>
        private float mTime;

        /// <summary>
        /// 推动敌人时的最大推动距离
        /// </summary>
        public float pushEnemyDistance = 1;

        /// <summary>
        /// 推动敌人时的最大推动时间
        /// </summary>
        public float pushEnemyTime = 0.5f;

        /// <summary>
        /// 战斗场景
        /// </summary>
        protected BattleScene scene;

        /// <summary>
        /// 位置
        /// </summary>
        protected Vector2 position;

        /// <summary>
        /// 特效
        /// </summary>
        protected GameObject gameObject;

        /// <summary>
        /// 是否已经启动了
        /// </summary>
        protected bool isStart;

        /// <summary>
        /// 时间已到
        /// </summary>
        protected bool isTimeOut;

        /// <summary>
        /// 完成事件
        /// </summary>
        private ItemTriggerEvent mCompletedEvent = new ItemTriggerEvent();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="itemType">道具类型</param>
        public ItemTrigger(int itemType)
        {
            // ItemType picks the pool entry for the effect. In the subclasses shown, it also picks
            // the config table.
            ItemType = itemType;
            // If a subclass keeps Duration at 0, the trigger times out on its first update with a
            // positive time step. For example, Update(0.016) makes mTime 0.016, which is greater
            // than 0.
            Duration = 0;
        }

        /// <summary>
        /// 道具类型
        /// </summary>
        public int ItemType { get; private set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public float Duration { get; protected set; }

        /// <summary>
        /// 启动触发器
        /// </summary>
        /// <param name="scene">战斗场景</param>
        /// <param name="position">触发位置</param>
        public void Start(BattleScene scene, Vector2 position)
        {
            // The scene must be stored before OnStart runs, because subclass code and the enemy
            // queries read scene.Enemies.
            this.scene = scene;
            this.position = position;

            // 创建特效
            gameObject = CreateEffect();
            // The effect has to exist before OnStart, since the subclasses scale it or read its
            // children. Converting the Vector2 position sets z to 0.
            gameObject.transform.position = this.position;

            // 标记为启动
            isStart = true;

            // 重置当前时间
            mTime = 0;

            // 回调
            OnStart();
        }

        /// <summary>
        /// 启动时
        /// </summary>
        public virtual void OnStart() { }

        /// <summary>
        /// 每帧更新
        /// </summary>
        public void Update(float time)
        {
            // Nothing happens before Start. Once the trigger has timed out, OnUpdate is no longer
            // called, including while a subclass's shrink animation plays.
            if (!isStart) return;
            if (isTimeOut) return;

            // 每帧更新
            OnUpdate(time);

            // 倒计时
            mTime += time;
            // OnUpdate has already run for this frame, so the frame that times out still deals
            // damage. The test is strict: with Duration 1 and steps of 0.5, mTime reaches 0.5,
            // then 1.0 (not past), then 1.5, so the time-out happens on the third update.
            if (mTime > Duration)
            {
                // 时间到了
                isTimeOut = true;
                // isTimeOut is set first, so OnTimeOut runs once per Start.
                OnTimeOut();
            }
        }

        /// <summary>
        /// 每帧更新（供子类重载）
        /// </summary>
        public virtual void OnUpdate(float time) { }

        /// <summary>
        /// 时间已到
        /// </summary>
        protected virtual void OnTimeOut()
        {
            // An override that does not call base must call OnCompleted itself, or listeners will
            // never be notified.
            OnCompleted();
        }

        /// <summary>
        /// 获取指定圆范围内的敌人
        /// </summary>
        protected List<Enemy> GetEnemies(Vector2 position, float radius)
        {
            // The list is shared by every trigger and cleared on every query. A result stays valid
            // only until the next GetEnemies call.
            TMP_LIST.Clear();

            // 获取敌人列表
            List<Enemy> list = scene.Enemies;

            // The loop walks backwards, so the result lists enemies in reverse order of
            // scene.Enemies.
            for (int i = list.Count - 1; i >= 0; --i)
            {
                Enemy enemy = list[i];

                // 获取距离
                Vector3 dv = position - enemy.Position;

                // 半径和
                float r = radius + enemy.Radius;

                // 距离 < 半径和
                if (dv.sqrMagnitude <= r * r)
                {
                    // An enemy counts if the distance between centres is at most radius + enemy
                    // radius. Squared values avoid a square root. For example, with radius 1.5,
                    // enemy radius 0.5 and offset (1.2, 1.6): 4.0 ≤ 4.0, so the enemy is included.
                    TMP_LIST.Add(enemy);
                }
            }

            return TMP_LIST;
        }

        /// <summary>
        /// 获取指定环形范围内的敌人
        /// </summary>
        protected List<Enemy> GetEnemies(Vector2 position, float fromRadius, float toRadius)
        {
            // This clears the same shared list, so any circle query result held from before is
            // emptied.
            TMP_LIST.Clear();

            // 获取敌人列表
            List<Enemy> list = scene.Enemies;

            for (int i = list.Count - 1; i >= 0; --i)
            {
                Enemy enemy = list[i];

                // 获取距离
                Vector3 dv = position - enemy.Position;
                // The squared distance is compared with squared bounds, which needs no square
                // root.
                float d = dv.sqrMagnitude;

                // 获取距离的最小值和最大值
                float min = System.Math.Max(fromRadius - enemy.Radius, 0);
                // min is clamped at 0 because squaring a negative bound would wrongly rule out
                // enemies near the centre. With fromRadius 1 and enemy radius 2, the bound of -1
                // becomes 0, so an enemy at the centre is still kept. With fromRadius 1, toRadius
                // 3 and enemy radius 0.5, an enemy counts when 0.25 ≤ d < 12.25.
                float max = toRadius + enemy.Radius;

                // 距离 >= 最小值 && 距离 < 最大值
                if (d >= min * min && d < max * max)
                {
                    // The inner bound is inclusive and the outer bound exclusive.
                    TMP_LIST.Add(enemy);
                }
            }

            return TMP_LIST;
        }

        /// <summary>
        /// 获取指定矩形区域的敌人
        /// </summary>
        protected List<Enemy> GetEnemies(Rect rect)
        {
            // Rectangle queries empty the same shared list too.
            TMP_LIST.Clear();

            // 获取敌人列表
            List<Enemy> list = scene.Enemies;

            for (int i = list.Count - 1; i >= 0; --i)
            {
                Enemy enemy = list[i];

                // 敌人的矩形区域
                Vector2 center = enemy.Position;
                // The test grows the rectangle by the enemy radius on every side and checks the
                // enemy's centre. This is a bounding-box test, so an enemy near a corner can be
                // included even when its circle does not touch the rectangle. Centres exactly on
                // the grown edge are left out.
                float r = enemy.Radius;

                // 在区域内
                if (center.x > rect.xMin - r && center.x < rect.xMax + r &&
                    center.y > rect.yMin - r && center.y < rect.yMax + r)
                {
                    TMP_LIST.Add(enemy);
                }
            }

            // The returned list is the shared static list, not a copy.
            return TMP_LIST;
        }

        /// <summary>
        /// 攻击指定圆范围内的敌人
        /// </summary>
        protected void AttackEnemies(Vector2 position, float radius, int attackId)
        {
            // 获取敌人列表
            List<Enemy> list = scene.Enemies;

            // Every enemy in range is hit in the same call, with no interval check. Unlike
            // GetEnemies, this uses the real distance, and the edge is inclusive.
            for (int i = list.Count - 1; i >= 0; --i)
            {
                Enemy enemy = list[i];

                // 获取距离
                Vector3 dv = enemy.Position - position;
                // An enemy exactly at the centre has a zero offset, and Unity normalizes that to
                // zero, so it is hit without being pushed.
                float d = dv.magnitude;

                // 距离 <= 半径和
                if (d <= radius + enemy.Radius)
                {
                    // 被攻击
                    enemy.OnHit(attackId, dv.normalized * pushEnemyDistance, pushEnemyTime);
                }
            }
        }

        /// <summary>
        /// 攻击指定矩形区域的敌人
        /// </summary>
        protected void AttackEnemies(Rect rect, int attackId)
        {
            // For rectangle attacks, enemies are pushed away from the rectangle's centre.
            Vector2 center = rect.center;

            // 获取敌人列表
            List<Enemy> list = scene.Enemies;

            for (int i = list.Count - 1; i >= 0; --i)
            {
                Enemy enemy = list[i];

                // 敌人的矩形区域
                Vector2 enemyCenter = enemy.Position;
                float r = enemy.Radius;

                // 在区域内
                if (enemyCenter.x > rect.xMin - r && enemyCenter.x < rect.xMax + r &&
                    enemyCenter.y > rect.yMin - r && enemyCenter.y < rect.yMax + r)
                {
                    // This uses the same grown-rectangle test as GetEnemies(Rect). The push has
                    // length pushEnemyDistance and lasts pushEnemyTime.
                    enemy.OnHit(attackId, (enemy.Position - center).normalized * pushEnemyDistance, pushEnemyTime);
                }
            }
        }

        /// <summary>
        /// 攻击指定敌人列表
        /// </summary>
        protected void AttackEnemies(List<Enemy> enemies, int attackId, Vector2 center)
        {
            // The caller chooses the list. center only sets the direction of each push, and each
            // push has length pushEnemyDistance.
            for (int i = enemies.Count - 1; i >= 0; --i)
            {
                Enemy enemy = enemies[i];
                enemy.OnHit(attackId, (enemy.Position - center).normalized * pushEnemyDistance, pushEnemyTime);
            }
        }

        /// <summary>
        /// 完成
        /// </summary>
        protected virtual void OnCompleted()
        {
            // 通知完成
            mCompletedEvent.Invoke(this);
        }

        /// <summary>
        /// 添加完成侦听
        /// </summary>
        /// <param name="action"></param>
        public void AddCompletedListener(UnityAction<ItemTrigger> action)
        {
            // The listener receives the trigger itself, so one handler can serve many triggers.
            mCompletedEvent.AddListener(action);
        }
        
        /// <summary>
        /// 移除完成侦听
        /// </summary>
        /// <param name="action"></param>
        public void RemoveCompletedListener(UnityAction<ItemTrigger> action)
        {
            mCompletedEvent.RemoveListener(action);
        }

        /// <summary>
        /// 创建特效
        /// </summary>
        protected virtual GameObject CreateEffect()
        {
            // The effect is taken from ItemTriggerEffectPool under ItemType. Subclasses may
            // override this.
            return ItemTriggerEffectPool.Create(ItemType);
        }

        /// <summary>
        /// 移除特效
        /// </summary>
        protected virtual void ReleaseEffect()
        {
            // The object is given back under the same ItemType it was created with.
            ItemTriggerEffectPool.Realse(ItemType, gameObject);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public virtual void Dispose()
        {
            // The effect must be released before gameObject is cleared, because ReleaseEffect
            // passes that object to the pool.
            ReleaseEffect();
            gameObject = null;
            scene = null;
            // Completion and listener calls are only valid before Dispose, which clears the event.
            mCompletedEvent = null;
        }
    }
}

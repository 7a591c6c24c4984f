/*
 * Laser item. Count beams spread from the trigger position at equal angles and travel outward to
 * Range over Duration, which is Range / 3 seconds. On start, the effect's children are hidden and
 * reused as beam containers; if there are fewer than Count, copies of the first child are made.
 * Each frame, every beam head moves along its path by linear interpolation. Enemies within radius
 * 1 of a head are hit and pushed away from the trigger's origin, but only when the enemy reports
 * no earlier attack time for this trigger's id or one older than 0.5 s. On time-out every beam
 * shrinks over 0.3 s, and the completed event fires when the last shrink finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 激光
	/// </summary>
    public class ItemTrigger_Line : ItemTrigger
    {
        /// <summary>
        /// 配置
        /// </summary>
        private BattleLineConfig mConfig;

        /// <summary>
        /// 攻击间隔时长
        /// </summary>
        private const float attackInterval = 0.5f;

        /// <summary>
        /// 移动速度
        /// </summary>
        private const float moveSpeed = 3;

        /// <summary>
        /// 触发半径：头部触碰伤害范围
        /// </summary>
        private const float mRadius = 1f;

        /// <summary>
        /// 攻击Id
        /// </summary>
        private int mAttackId;

        /// <summary>
        /// 移动方向表
        /// </summary>
        private Vector2[] mDirection;

        /// <summary>
        /// 移动终点表
        /// </summary>
        private Vector2[] mDestination;

        /// <summary>
        /// 移动容器表
        /// </summary>
        private Transform[] mMove;

        /// <summary>
        /// 攻击时间
        /// </summary>
        private float mAttackTime;

        /// <summary>
        /// 超时计数
        /// </summary>
        private int mTimeOutCount;

        /// <summary>
        /// 音效Id
        /// </summary>
        private int mSoundId = -1;

        /// <summary>
        /// 初始化
        /// </summary>
        public ItemTrigger_Line() : base(BattleItemType.LINE)
        {
            // 获取配置
            mConfig = (BattleLineConfig)BattleItemConfig.GetLevelConfig(ItemType, LocalStore.GetLevel(ItemType));

            // 根据起点和终点的速度获取持续时间
            Duration = mConfig.Range / moveSpeed;

            // 初始化默认参数的值
            pushEnemyDistance = mRadius;
        }

		/// <summary>
		/// 启动
		/// </summary>
		public override void OnStart()
        {
            // 获取Id
            mAttackId = AttackIDGenerator.CreateID();

            // 播放音效
            mSoundId = Audio.AudioManager.Instance.PlaySound("audio/sound_line", false);

            // 获取特效的根结点
            Transform root = gameObject.transform;

            // 初始化控件
            Transform[] tempTransform = new Transform[root.childCount];
            // All existing children are hidden first, so children beyond Count stay invisible for
            // this run.
            for (int i = 0; i < tempTransform.Length; ++i)
            {
                tempTransform[i] = root.GetChild(i);
                tempTransform[i].gameObject.SetActive(false);
            }

            // 初始化方向和终点
            mDirection = new Vector2[mConfig.Count];
            // The direction, destination and container arrays all have one slot per beam, indexed
            // the same way.
            mDestination = new Vector2[mConfig.Count];

            // 获取夹角为 360 / mConfig.Count
            float angle = 360f / mConfig.Count;

            // 初始化移动结点
            mMove = new Transform[mConfig.Count];
            // Example: Count 4 gives a 90 degree step, and beam i is rotated by 90·i.
            for (int i = 0; i < mConfig.Count; ++i)
            {
                Transform transform = null;
                // Each beam is rotated about Vector3.back by angle·i, so beam 0 has no rotation.
                Quaternion rotation = Quaternion.AngleAxis(angle * i, Vector3.back);

                // The rotated left vector is stored as a Vector2. For Count 4 the directions are
                // left, up, right and down.
                mDirection[i] = rotation * Vector3.left;
                // This is the local offset at the end of the path. With range 5, beam 0 ends at
                // (-5, 0).
                mDestination[i] = mDirection[i] * mConfig.Range;

                // 不够则克隆
                if (i >= tempTransform.Length)
                {
                    // Copies are made from child 0, so the effect needs at least one child
                    // whenever Count is larger than its child count.
                    transform = GameObject.Instantiate(tempTransform[0].gameObject).transform;
                    // The copies become children of root, so they are counted among the existing
                    // children on any later start that uses this same object.
                    transform.SetParent(root, false);
                } 
                
                // 够了则从场景获取
                else 
                {
                    // Existing children are reused in order.
                    transform = tempTransform[i];
                }

                // 初始化
                transform.gameObject.SetActive(true);
                transform.localPosition = Vector3.zero;
                transform.localRotation = rotation;
                // Position, rotation and scale are all reset, because OnTimeOut shrinks every beam
                // to zero and a reused child keeps that state.
                transform.localScale = Vector3.one;

                // 记录
                mMove[i] = transform;
            }

            // 攻击时间置为 0
            mAttackTime = 0;
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        public override void OnUpdate(float time)
        {
            // 累计攻击时间
            mAttackTime += time;

            // 归一化的攻击时间
            float t = mAttackTime / Duration;

            // 当前时间
            float currentTime = Time.realtimeSinceStartup;
            
            // 更新特效容器
            for (int i = 0; i < mMove.Length; ++i)
            {
                // mMove, mDirection and mDestination share index i, so each beam has one entry in
                // each.
                Transform transform = mMove[i];

                // 更新进度
                Vector2 offset = Vector2.Lerp(Vector2.zero, mDestination[i], t);
                // Vector2.Lerp clamps t to 1, so a head stops at its destination. Example: range 5
                // and Duration about 1.67 s; after 0.83 s, t is 0.5 and beam 0 sits at (-2.5, 0).
                // Each hit pushes 1 unit over 1 / 5 = 0.2 s.
                transform.localPosition = offset;

                // 获取当前点
                Vector2 center = position + offset;

                // 获取敌人列表
                List<Enemy> list = GetEnemies(center, mRadius);

                // 攻击敌人
                for (int j = list.Count - 1; j >= 0; --j)
                {
                    // 获取敌人
                    Enemy enemy = list[j];

                    // 上一次攻击的时间
                    float lastAttackTime = enemy.GetAttackTime(mAttackId);

                    // 如果小于 0：之前没有进攻过，直接进攻
                    // 如果大于 0：之前进攻过，判断间隔时长是否大于攻击间隔
                    if (lastAttackTime < 0 || currentTime - lastAttackTime > attackInterval)
                    {
                        // 和激光中心的距离
                        Vector2 dv = enemy.Position - position;

                        // 攻击
                        enemy.OnHit(mAttackId, dv.normalized * pushEnemyDistance, pushEnemyDistance / BattleItemConfig.DEFAULT_PUSH_SPEED);
                    }
                }
            }

            // 基类每帧更新
            base.OnUpdate(time);
        }

        /// <summary>
        /// 时间已到
        /// </summary>
        protected override void OnTimeOut()
        {
            // 开始释放
            mTimeOutCount = mMove.Length;

            // 收缩效果
            for (int i = 0; i < mMove.Length; ++i)
            {
                // The counter is set before any tween starts, so completion waits for every beam.
                Transform transform = mMove[i];
                // DOTween scales each beam to zero over 0.3 s. Each finished tween calls
                // OnScaleCompleted once.
                transform.DOScale(Vector3.zero, 0.3f).OnComplete(OnScaleCompleted);
            }
        }

        /// <summary>
        /// 动画播放完成
        /// </summary>
        private void OnScaleCompleted()
        {
            // 计数减少
            mTimeOutCount--;

            // Completion fires when the last of the mMove.Length tweens has finished.
            if (mTimeOutCount <= 0)
            {
                // 动作执行完毕
                OnCompleted();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // The beam array is cleared. The transforms stay under the effect, which the base
            // class returns to the pool.
            mMove = null;

            // Only an id above 0 is treated as a sound to stop, and it is reset so it is not
            // stopped twice.
            if (mSoundId > 0)
            {
                Audio.AudioManager.Instance.StopSound(mSoundId);
                mSoundId = -1;
            }

            // The base class releases the effect, including any copied beam children, and clears
            // the shared references.
            base.Dispose();
        }
    }
}

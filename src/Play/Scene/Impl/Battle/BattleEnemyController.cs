/*
 * Spawns, moves and removes enemies during a battle, drawing enemies and death effects from static
 * pools. OnStart spawns five enemies, and Update adds one more each second. Each new enemy grows
 * in over half a second before it joins scene.Enemies and gets hit and death listeners. Every
 * frame the listed enemies move, and an enemy touching the player dispatches "finish". A dying
 * enemy loses its listeners, adds its TotalCount to the score, dispatches "enemy_dead" and returns
 * to the pool; OnPreStart and OnLeaveScene release every listed enemy.
 */
using UnityEngine;
using Play.Scene.Impl.Battle.Model;
using Common.Event;
using Common.Manager;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Play.Scene.Impl.Battle
{

    /**
     * 敌人控制器
     * */
    public class BattleEnemyController : BattleController
    {

        /// <summary>
        /// Static, so every instance of this controller shares the same pooled enemies.
        /// </summary>
        private static Common.Pool.Pool<Enemy> ENEMY_POOL = new Common.Pool.Pool<Enemy>(new EnemyCreator());
        /// <summary>
        /// The dead-effect prefab is loaded once, when the class is first initialised.
        /// </summary>
        private static Common.Pool.Pool<GameObject> ENEMY_DEAD_EFFECT_POOL = new Common.Pool.Pool<GameObject>(new Common.Pool.GameObjectCreator(Resources.Load<GameObject>("battle/circle_broken")));

        /** 敌人生成时间间隔(秒) */
        private const float INTERVAL = 1f;

        /** 间隔计时 */
        private float mTime = 0f;
        /** 音效标识 */
        private int mSoundId = -1;

        public BattleEnemyController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher)
        {
            
        }

        protected override void OnPreStart()
        {
            base.OnPreStart();
            //释放所有敌人
            ReleaseEnemies();
        }

        protected override void OnStart()
        {
            base.OnStart();
            //重置计时
            mTime = 0;
            //创建5个敌人
            CreateEnemy(5);
        }

        public override void Update(float time)
        {
            base.Update(time);
            // While isStart is false, enemies neither move nor spawn.
            if (!isStart)
            {
                return;
            }
            //移动敌人
            MoveEnemy(time);
            //更新计时
            mTime += time;
            //判断时间间隔
            if (mTime >= INTERVAL)
            {
                // The timer is reset to zero rather than reduced by INTERVAL, so leftover time is
                // dropped and at most one enemy spawns per frame.
                mTime = 0;
                //创建敌人
                CreateSingleEnemy();
            }
        }

        private void MoveEnemy(float time)
        {
            List<Enemy> enemies = scene.Enemies;
            Rect rect = scene.Rectangle;
            Vector2 playerPosition = scene.MyPlayer.Position;

            // The break stops at the first enemy touching the player, so "finish" is dispatched at
            // most once per call.
            for (int i = enemies.Count - 1; i >= 0; i--)
            {
                Enemy enemy = enemies[i];
                //移动
                enemy.Move(time, rect, scene.SpeedMultiple);
                
                //检测敌人碰到玩家
                if ((playerPosition - enemy.Position).sqrMagnitude <= (enemy.Radius * enemy.Radius))
                {
                    eventDispatcher.Dispatch("finish");
                    break;
                }
            }
        }

        /// <summary>
        /// 创建敌人
        /// <para>count 创建的敌人个数</para>
        /// <returns>void</returns>
        /// </summary>
        private void CreateEnemy(int count)
        {
            for (int i = 0; i < count; i++)
            {
                CreateSingleEnemy();
            }
        }

        /// <summary>
        /// 创建单个敌人
        /// <returns>void</returns>
        /// </summary>
        private void CreateSingleEnemy()
        {
            // A pooled enemy keeps its previous number until SetCount below sets it again.
            Enemy enemy = ENEMY_POOL.Create();
            //设置怪物个数
            int count = GetEnemyCount();
            enemy.SetCount(count);
            //怪物前进方向
            enemy.MoveDirection = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            //设置随机位置
            enemy.Position = GetRandomPosition(enemy.Radius);
            // The enemy starts at zero scale and grows over 0.5 s; it joins the scene, and so
            // moves and collides, only when the tween completes.
            enemy.ResTransform.localScale = Vector3.zero;
            enemy.ResTransform.DOScale(Vector3.one, 0.5f).OnComplete(() =>{
                // If the battle stopped during the grow-in, the enemy goes straight back to the
                // pool instead of joining the list.
                if (!isStart)
                {
                    ENEMY_POOL.Release(enemy);
                    return;
                }
                //添加到对象列表中
                AddEnemy(enemy);
            });
        }

        /// <summary>
        /// Enemy numbers grow with battle time. The integer Random.Range excludes its upper bound,
        /// so 5 to 30 s gives 1 or 2 and beyond 240 s gives 5 or 6.
        /// </summary>
        private int GetEnemyCount()
        {
            float time = model.Time;
            if(time <= 5)
            {
                return 1;
            }else if(time <= 30)
            {
                return Random.Range(1, 3);
            }else if(time <= 60)
            {
                return Random.Range(2, 4);
            }else if(time <= 120)
            {
                return Random.Range(3, 5);
            }else if(time <= 240)
            {
                return Random.Range(4, 6);
            }

            return Random.Range(5, 7);
        }

        /// <summary>
        /// 获取一个与玩家、边界保持适当距离的随机坐标
        /// <returns>Vector2</returns>
        /// </summary>
        private Vector2 GetRandomPosition(float radius)
        {
            Vector2 playerPosition = scene.MyPlayer.Position;
            Rect rect = scene.Rectangle;
            // Retries until a point lies more than 2 units from the player; the loop has no other
            // exit, so the inset rectangle must have room beyond that distance.
            while (true)
            {
                // Insetting by the radius keeps the whole circle inside the rectangle.
                Vector2 position = new Vector2(Random.Range(rect.xMin + radius, rect.xMax - radius), Random.Range(rect.yMin + radius, rect.yMax - radius));
                if (Vector2.Distance(position, playerPosition) > 2)
                {
                    return position;
                }
            }
        }

        /// <summary>
        /// 添加敌人
        /// <para>enemy 目标对象</para>
        /// <returns>void</returns>
        /// </summary>
        private void AddEnemy(Enemy enemy)
        {
            // Listeners are attached only after grow-in; OnEnemyDead or ReleaseEnemies removes
            // them before the enemy goes back to the pool.
            enemy.AddEventListener(Enemy.Event_OnDead, OnEnemyDead);
            enemy.AddEventListener(Enemy.Event_OnHit, OnEnemyHit);
            scene.AddEnemy(enemy);
        }

        private void OnEnemyDead(IEvent evt)
        {
            // Target is the enemy that raised Event_OnDead from its OnHit.
            Enemy enemy = (Enemy)evt.Target;
            enemy.RemoveEventListener(Enemy.Event_OnDead, OnEnemyDead);
            enemy.RemoveEventListener(Enemy.Event_OnHit, OnEnemyHit);
            ShowDeadEffect(enemy.Position);

            //加分
            model.AddScore(enemy.TotalCount);

            eventDispatcher.Dispatch("enemy_dead", new EnemyData(enemy));
            // The enemy leaves the scene list and returns to the pool only after scoring and the
            // event.
            scene.RemoveEnemy(enemy);
            ENEMY_POOL.Release(enemy);
        }

        private void OnEnemyHit(IEvent evt)
        {
            // Stops the previous hit sound, so only one plays at a time.
            if (mSoundId > 0)
            {
                Audio.AudioManager.Instance.StopSound(mSoundId);
            }
            mSoundId = Audio.AudioManager.Instance.PlaySound("audio/sound_hit");
            Enemy enemy = (Enemy)evt.Target;
            eventDispatcher.Dispatch("enemy_hit", new EnemyData(enemy));
        }

        private void ShowDeadEffect(Vector3 position)
        {
            // The coroutine shows the effect at the death position for one second and then returns
            // it to its pool.
            CoroutineManager.Instance.StartCoroutine(OnShowDeadEffect(position));
        }

        IEnumerator OnShowDeadEffect(Vector3 position)
        {
            //敌人死亡特效
            GameObject effect = ENEMY_DEAD_EFFECT_POOL.Create();
            effect.transform.position = position;

            yield return new WaitForSeconds(1);

            //释放特效
            ENEMY_DEAD_EFFECT_POOL.Release(effect);
        }

        /// <summary>
        /// 释放所有敌人
        /// </summary>
        private void ReleaseEnemies()
        {
            // Enemies still growing in are not yet in this list; their tween callback releases
            // them if isStart is false by then.
            List<Enemy> enemies = scene.Enemies;
            //释放敌人
            for(int i = 0; i < enemies.Count; i++)
            {
                Enemy enemy = enemies[i];
                enemy.RemoveEventListener(Enemy.Event_OnDead, OnEnemyDead);
                enemy.RemoveEventListener(Enemy.Event_OnHit, OnEnemyHit);
                ENEMY_POOL.Release(enemy);
            }
            enemies.Clear();
        }

        public override void OnLeaveScene()
        {
            // Enemies go back to the pool before the base class leaves the scene.
            ReleaseEnemies();
            base.OnLeaveScene();
        }

    }
}

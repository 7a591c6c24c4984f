/*
 * Drops a coin where an enemy is hit and collects it when the player touches it. On "enemy_hit", a
 * coin is taken from a shared static pool, clamped inside the battle area, and scaled in over 0.5
 * s; only then does it join the pickup list. Update checks that list while the round runs. A
 * collected coin adds to the model, plays a sound, floats up and fades, then returns to the pool.
 * Listed coins go back to the pool on "pre start" and on leaving the scene.
 */
using Common.Event;
using Common.Pool;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class BattleCoinController : BattleController
    {
        /// <summary>
        /// The pool is static, so pooled coins outlive this controller and are reused by later
        /// battles.
        /// </summary>
        private static Pool<Coin> mCoinViewPool = new Pool<Coin>(new CoinCreator());
        /// <summary>
        /// 金币的半径
        /// </summary>
        private static float COIN_RADIUS = 0.5f;
        
        private List<Coin> mCoins = new List<Coin>(10);
        private int mSoundId = -1;

        public BattleCoinController(BattleScene scene, Scene.Impl.Battle.Model.BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher) { }

        public override void OnJoinScene()
        {
            base.OnJoinScene();
            eventDispatcher.AddEventListener("enemy_hit", OnEnemyHit);
        }

        protected override void OnPreStart()
        {
            base.OnPreStart();
            DisposeView();
        }

        private void OnEnemyHit(IEvent evt)
        {
            EnemyData data = (EnemyData)evt.Data;
            AddCoin(data.enemy.Position);
        }

        private void AddCoin(Vector2 position)
        {
            float playerRadius = scene.MyPlayer.Radius;
            Rect rect = scene.Rectangle;
            // Clamps the coin into the area shrunk by the player's radius. For example, with xMax
            // 6.5, radius 0.3 and x 6.4, min(6.2, 6.4) gives 6.2.
            position.x = Math.Max(Math.Min(rect.xMax - playerRadius, position.x), rect.xMin + playerRadius);
            position.y = Math.Max(Math.Min(rect.yMax - playerRadius, position.y), rect.yMin + playerRadius);

            Coin coin = mCoinViewPool.Create();
            coin.Position = position;
            coin.ResTransform.localScale = Vector3.zero;

            coin.ResTransform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
            {
                // If the round ended during the scale-in, the coin goes straight back to the pool,
                // since DisposeView only sees listed coins.
                if (!isStart)
                {
                    mCoinViewPool.Release(coin);
                    return;
                }
                mCoins.Add(coin);
            });
        }

        public override void Update(float time)
        {
            if (!isStart)
                return;

            // A coin is picked up when the squared distance is at most 0.5² = 0.25, which avoids a
            // square root.
            float sqrRadius = COIN_RADIUS * COIN_RADIUS;
            Vector2 playerPosition = scene.MyPlayer.Position;

            // The loop walks backward so that RemoveAt does not shift coins not yet visited.
            for (int i = mCoins.Count - 1; i >= 0; i--)
            {
                Coin coin = mCoins[i];
                if ((playerPosition - coin.Position).sqrMagnitude <= sqrRadius)
                {
                    OnHitCoin(coin);
                    mCoins.RemoveAt(i);
                }
            }
        }

        private void OnHitCoin(Coin coin)
        {
            // Stops the previous coin sound so that quick pickups do not stack sounds.
            if (mSoundId > 0)
            {
                Audio.AudioManager.Instance.StopSound(mSoundId);
            }
            mSoundId = Audio.AudioManager.Instance.PlaySound("audio/sound_coin", false);

            model.AddCoin();
            coin.ResTransform.DOMove(coin.Position + Vector2.up * 0.2f, 0.5f);

            Color fromColor = coin.SpriteRenderer.color;
            Color toColor = fromColor;
            toColor.a = 0;
            coin.SpriteRenderer.DOColor(toColor, 0.5f).OnComplete(() =>
            {
                // The alpha is restored before release so that a reused coin starts visible.
                coin.SpriteRenderer.color = fromColor;
                mCoinViewPool.Release(coin);
            });
        }

        private void DisposeView()
        {
            for (int i = 0, count = mCoins.Count; i < count; i++)
            {
                Coin coin = mCoins[i];
                mCoinViewPool.Release(coin);
            }
            mCoins.Clear();
        }

        public override void OnLeaveScene()
        {
            DisposeView();
            eventDispatcher.RemoveEventListener("enemy_hit", OnEnemyHit);
            base.OnLeaveScene();
        }
    }

}

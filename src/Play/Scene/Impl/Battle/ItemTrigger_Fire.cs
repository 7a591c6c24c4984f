using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 点赞火焰
	/// </summary>
	public class ItemTrigger_Fire : ItemTrigger
	{
		/// <summary>
		/// 配置
		/// </summary>
		private BattleFireConfig mConfig;

		/// <summary>
		/// 攻击间隔时长
		/// </summary>
		private const float attackInterval = 0.5f;

		/// <summary>
		/// 击退倍数
		/// </summary>
		private const float pushMultiple = 0.8f;

		/// <summary>
		/// 音效Id
		/// </summary>
		private int mSoundId = -1;

		/// <summary>
		/// 攻击Id
		/// </summary>
		private int mAttackId;
		
		/// <summary>
		/// 初始化
		/// </summary>
		public ItemTrigger_Fire() : base(BattleItemType.FIRE)
		{
			// 获取配置
			mConfig = (BattleFireConfig)BattleItemConfig.GetLevelConfig(ItemType, LocalStore.GetLevel(ItemType));

			// 设置持续时间
			Duration = mConfig.Time;

			// 初始化默认参数的值
			pushEnemyDistance = mConfig.Range;
			pushEnemyTime = attackInterval;
		}

		/// <summary>
		/// 启动
		/// </summary>
		public override void OnStart()
		{
			// 播放音效
			mSoundId = Audio.AudioManager.Instance.PlaySound("audio/sound_fire", true);

			// 获取ID
			mAttackId = AttackIDGenerator.CreateID();

			// 初始化特效
			gameObject.transform.localScale = Vector3.one * mConfig.Range;
		}

		/// <summary>
		/// 每帧更新
		/// </summary>
		public override void OnUpdate(float time)
		{
			// 当前时间
			float currentTime = Time.realtimeSinceStartup;
			
			// 获取影响区域内的敌人列表
			List<Enemy> list = GetEnemies(position, mConfig.Range);

			// 攻击敌人
			for (int i = list.Count - 1; i >= 0; --i)
			{
				// 获取敌人
				Enemy enemy = list[i];

				// 上一次攻击的时间
				float lastAttackTime = enemy.GetAttackTime(mAttackId);

				// 如果小于 0：之前没有进攻过，直接进攻
				// 如果大于 0：之前进攻过，判断间隔时长是否大于攻击间隔
				if (lastAttackTime < 0 || currentTime - lastAttackTime > attackInterval)
				{
					// 和火焰中心的距离
					Vector2 dv = enemy.Position - position;
					float distance = dv.magnitude;

					// 获取冲击距离
					float pushDistance = System.Math.Max(BattleItemConfig.MIN_PUSH_DISTANCE, (mConfig.Range - distance) * pushMultiple);

					// 攻击
					enemy.OnHit(mAttackId, dv.normalized * pushDistance, pushDistance / BattleItemConfig.DEFAULT_PUSH_SPEED);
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
			// 把特效缩小为 0
			gameObject.transform.DOScale(Vector3.zero, 0.3f).OnComplete(OnScaleCompleted);
		}

		/// <summary>
		/// 动画播放完成
		/// </summary>
		private void OnScaleCompleted()
		{
			// 表示道具释放了
			OnCompleted();
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public override void Dispose()
		{
			if (mSoundId > 0)
			{
				Audio.AudioManager.Instance.StopSound(mSoundId);
				mSoundId = -1;
			}

			base.Dispose();
		}
	}
}

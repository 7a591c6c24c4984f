using UnityEngine;
using System.Collections.Generic;

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 冲击波
	/// </summary>
	public class ItemTrigger_Ring : ItemTrigger
	{
		/// <summary>
		/// 配置
		/// </summary>
		private BattleRingConfig mConfig;

		/// <summary>
		/// 扩散速度
		/// </summary>
		private const float moveSpeed = 8;

		/// <summary>
		/// 攻击Id
		/// </summary>
		private int mAttackId;

		/// <summary>
		/// 当前半径
		/// </summary>
		private float mRadius;

		/// <summary>
		/// 初始化
		/// </summary>
		public ItemTrigger_Ring() : base(BattleItemType.RING)
		{
			// 获取配置
			mConfig = (BattleRingConfig)BattleItemConfig.GetLevelConfig(ItemType, LocalStore.GetLevel(ItemType));

			// 根据扩散速度获取持续时间
			Duration = mConfig.Range / moveSpeed;
		}

		/// <summary>
		/// 启动
		/// </summary>
		public override void OnStart()
		{
			// 播放音效
			Audio.AudioManager.Instance.PlaySound("audio/sound_ring", false);

			// 获取Id
			mAttackId = AttackIDGenerator.CreateID();

			// 从拾取点开始扩散
			mRadius = 0;
			gameObject.transform.localScale = Vector3.zero;
		}

		/// <summary>
		/// 每帧更新
		/// </summary>
		public override void OnUpdate(float time)
		{
			// 上一帧的半径
			float lastRadius = mRadius;

			// 扩散到影响范围为止
			mRadius = Mathf.Min(mRadius + moveSpeed * time, mConfig.Range);

			// 特效跟随半径缩放
			gameObject.transform.localScale = Vector3.one * mRadius;

			// 获取上一帧半径和当前半径之间的敌人
			List<Enemy> list = GetEnemies(position, lastRadius, mRadius);

			// 每个敌人只攻击一次：去掉已经攻击过的
			for (int i = list.Count - 1; i >= 0; --i)
			{
				if (list[i].GetAttackTime(mAttackId) >= 0)
				{
					list.RemoveAt(i);
				}
			}

			// 攻击敌人
			AttackEnemies(list, mAttackId, position);

			// 基类每帧更新
			base.OnUpdate(time);
		}
	}
}

namespace Play.Scene.Impl.Battle
{
	/// <summary>
	/// 加速：持续时间内敌人按速度系数移动
	/// </summary>
	public class ItemTrigger_Speed : ItemTrigger
	{
		/// <summary>
		/// 配置
		/// </summary>
		private BattleSpeedConfig mConfig;

		/// <summary>
		/// 速度倍率的键
		/// </summary>
		private int mSpeedKey;

		/// <summary>
		/// 初始化
		/// </summary>
		public ItemTrigger_Speed() : base(BattleItemType.SPEED)
		{
			// 获取配置
			mConfig = (BattleSpeedConfig)BattleItemConfig.GetLevelConfig(ItemType, LocalStore.GetLevel(ItemType));

			// 设置持续时间
			Duration = mConfig.Time;
		}

		/// <summary>
		/// 启动
		/// </summary>
		public override void OnStart()
		{
			// 播放音效
			Audio.AudioManager.Instance.PlaySound("audio/sound_speed", false);

			// 改变敌人的速度
			mSpeedKey = AttackIDGenerator.CreateID();
			scene.AddSpeedMultiple(mSpeedKey, mConfig.Speed);
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public override void Dispose()
		{
			// 恢复敌人的速度
			scene.RemoveSpeedMultiple(mSpeedKey);

			base.Dispose();
		}
	}
}

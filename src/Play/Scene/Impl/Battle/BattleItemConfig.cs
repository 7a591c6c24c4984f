/*
 * Holds the per-level upgrade tables for the four battle items and returns them by item type and
 * level. Each config subclass passes its level id and cost to ItemConfig and adds its own tuning
 * values. The static constructor fills one dictionary, keyed by the BattleItemType constants, with
 * one array per item before any lookup can run. GetLevelConfig uses the level directly as an array
 * index, so level 0 returns the entry with levelId 1 and cost 0. GetLevelCount returns the last
 * valid index, which is 10 for the eleven-entry tables. Callers cast the result to the subclass
 * that matches the type they passed.
 */
using System.Collections.Generic;
using System;

namespace Play.Scene.Impl.Battle
{
    /// <summary>
    /// 点赞火焰配置
    /// </summary>
    public class BattleFireConfig : ItemConfig
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="levelId">等级ID</param>
        /// <param name="range">影响范围</param>
        /// <param name="time">点燃时间</param>
        /// <param name="cost">升级费用</param>
		public BattleFireConfig(int levelId, float range, float time, int cost) : base(levelId, cost)
        {
            // ItemTrigger_Fire uses Range as the hit radius, the effect scale and the push
            // distance. Its table grows by 0.15 per entry, from 1.5 to 3.
            Range = range;
            // ItemTrigger_Fire copies Time into its Duration, so this is how long the fire burns
            // in seconds. It rises from 3 to 6.
            Time = time;
        }

        /// <summary>
        /// 影响范围
        /// </summary>
        public float Range { get; private set; }

        /// <summary>
        /// 点燃时间
        /// </summary>
        public float Time { get; private set; }
    }

    /// <summary>
    /// 冲击波配置
    /// </summary>
    public class BattleRingConfig : ItemConfig
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="levelId">等级ID</param>
        /// <param name="range">影响范围</param>
        /// <param name="cost">升级费用</param>
        public BattleRingConfig(int levelId, float range, int cost) : base(levelId, cost)
        {
            // Ring radius. The table raises it by 0.5 per entry, from 4 to 9.
            Range = range;
        }

        /// <summary>
        /// 影响范围
        /// </summary>
        public float Range { get; private set; }
    }

    /// <summary>
    /// 激光配置
    /// </summary>
    public class BattleLineConfig : ItemConfig
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="levelId">等级ID</param>
        /// <param name="count">激光数量</param>
        /// <param name="range">影响范围</param>
        /// <param name="cost">升级费用</param>
        public BattleLineConfig(int levelId, int count, float range, int cost) : base(levelId, cost)
        {
            // Number of beams. ItemTrigger_Line spaces them 360 / Count degrees apart, so the
            // first entry's 2 beams are 180 degrees apart.
            Count = count;
            // Distance each beam travels. ItemTrigger_Line divides it by its move speed of 3 to
            // get Duration, so 5 gives about 1.67 s.
            Range = range;
        }

        /// <summary>
        /// 激光数量
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 影响范围
        /// </summary>
        public float Range { get; private set; }
    }

    /// <summary>
    /// 加速配置
    /// </summary>
    public class BattleSpeedConfig : ItemConfig
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="levelId">等级ID</param>
        /// <param name="speed">速度系数</param>
        /// <param name="time">持续时间</param>
        /// <param name="cost">升级费用</param>
        public BattleSpeedConfig(int levelId, float speed, float time, int cost) : base(levelId, cost)
        {
            // Speed factor. In the table it falls from 0.3 to 0 as the level rises.
            Speed = speed;
            // Duration in seconds. It rises 0.3 per entry, from 3 to 6.
            Time = time;
        }

        /// <summary>
        /// 速度系数
        /// </summary>
        public float Speed { get; private set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public float Time { get; private set; }
    }

	/// <summary>
	/// 道具配置
	/// </summary>
	public class BattleItemConfig
	{
		/// <summary>
		/// 默认推动速度
		/// </summary>
		public const float DEFAULT_PUSH_SPEED = 5f;

		/// <summary>
		/// 最小推动距离
		/// </summary>
		public const float MIN_PUSH_DISTANCE = 0.5f;

		/// <summary>
		/// 所有道具配置
		/// </summary>
		private static Dictionary<int, ItemConfig[]> mConfigs;

		/// <summary>
		/// 静态初始化
		/// </summary>
		static BattleItemConfig()
		{
			// 创建配置
			mConfigs = new Dictionary<int, ItemConfig[]>(4);

			// 初始化配置
			InitFireConfig();
			// Each Init method adds a different key. Dictionary.Add throws on a duplicate key, and
			// an exception here makes every later use of this class fail with
			// TypeInitializationException.
			InitRingConfig();
			InitLineConfig();
			InitSpeedConfig();
		}

		/// <summary>
		/// 初始化点赞火焰配置
		/// </summary>
		private static void InitFireConfig()
		{
			// 火焰配置：level、range、time
			BattleFireConfig[] fireConfigs = new BattleFireConfig[]
			{
				new BattleFireConfig(1, 1.5f, 3, 0),
				new BattleFireConfig(2, 1.65f, 3.3f, 500),
				new BattleFireConfig(3, 1.8f, 3.6f, 1000),
				new BattleFireConfig(4, 1.95f, 3.9f, 2000),
				new BattleFireConfig(5, 2.1f, 4.2f, 3000),
				new BattleFireConfig(6, 2.25f, 4.5f, 4000),
				new BattleFireConfig(7, 2.4f, 4.8f, 6000),
				new BattleFireConfig(8, 2.55f, 5.1f, 8000),
				new BattleFireConfig(9, 2.7f, 5.4f, 10000),
				new BattleFireConfig(10, 2.85f, 5.7f, 12000),
				new BattleFireConfig(11, 3, 6, 14000), // max
			};
			// Stored under FIRE. Entry index 0 costs 0, so the first level is free and later
			// entries carry the upgrade price.
			mConfigs.Add(BattleItemType.FIRE, fireConfigs);
		}

		/// <summary>
		/// 初始化冲击波配置
		/// </summary>
		private static void InitRingConfig()
		{
			// 冲击波：level、range
			BattleRingConfig[] ringConfigs = new BattleRingConfig[]
			{
				new BattleRingConfig(1, 4f, 0),
				new BattleRingConfig(2, 4.5f, 500),
				new BattleRingConfig(3, 5f, 1000),
				new BattleRingConfig(4, 5.5f, 2000),
				new BattleRingConfig(5, 6f, 3000),
				new BattleRingConfig(6, 6.5f, 4000),
				new BattleRingConfig(7, 7, 6000),
				new BattleRingConfig(8, 7.5f, 8000),
				new BattleRingConfig(9, 8f, 10000),
				new BattleRingConfig(10, 8.5f, 12000),
				new BattleRingConfig(11, 9f, 14000), // max
			};
			// Stored under RING. Its eleven entries match the other tables in length.
			mConfigs.Add(BattleItemType.RING, ringConfigs);
		}

		/// <summary>
		/// 初始化激光配置
		/// </summary>
		private static void InitLineConfig()
		{
			// 激光：level、count、range
			BattleLineConfig[] lineConfigs = new BattleLineConfig[]
			{
				new BattleLineConfig(1, 2, 5, 0),
				new BattleLineConfig(2, 3, 5.5f, 500),
				new BattleLineConfig(3, 4, 6f, 1000),
				new BattleLineConfig(4, 5, 6.5f, 2000),
				new BattleLineConfig(5, 6, 7f, 3000),
				new BattleLineConfig(6, 7, 7.5f, 4000),
				new BattleLineConfig(7, 8, 8f, 6000),
				new BattleLineConfig(8, 9, 8.5f, 8000),
				new BattleLineConfig(9, 10, 9f, 10000),
				new BattleLineConfig(10, 11, 9.5f, 12000),
				new BattleLineConfig(11, 12, 10, 14000), // max
			};
			// Stored under LINE. Each entry adds one beam and 0.5 of range.
			mConfigs.Add(BattleItemType.LINE, lineConfigs);
		}

		/// <summary>
		/// 初始化加速配置
		/// </summary>
		private static void InitSpeedConfig()
		{
            // 速度：level、speed、time
            BattleSpeedConfig[] speedConfigs = new BattleSpeedConfig[]
            {
				new BattleSpeedConfig(1, 0.3f, 3, 0),
            	new BattleSpeedConfig(2, 0.3f, 3.3f, 500),
            	new BattleSpeedConfig(3, 0.25f, 3.6f, 1000),
            	new BattleSpeedConfig(4, 0.25f, 3.9f, 2000),
            	new BattleSpeedConfig(5, 0.2f, 4.2f, 3000),
            	new BattleSpeedConfig(6, 0.2f, 4.5f, 4000),
            	new BattleSpeedConfig(7, 0.15f, 4.8f, 6000),
            	new BattleSpeedConfig(8, 0.15f, 5.1f, 8000),
            	new BattleSpeedConfig(9, 0.1f, 5.4f, 10000),
            	new BattleSpeedConfig(10, 0.1f, 5.7f, 12000),
            	new BattleSpeedConfig(11, 0, 6, 14000), // max
            };
			// Stored under SPEED. This is the last of the four keys, which matches the dictionary
			// capacity of 4.
			mConfigs.Add(BattleItemType.SPEED, speedConfigs);
		}

		/// <summary>
		/// 获取对应等级道具配置
		/// </summary>
		public static ItemConfig GetLevelConfig(int itemType, int level)
		{
			// An unknown type throws KeyNotFoundException, and a level outside 0..GetLevelCount
			// throws IndexOutOfRangeException. For example, GetLevelConfig(BattleItemType.LINE, 2)
			// returns the entry with levelId 3, 4 beams, range 6 and cost 1000.
			return mConfigs[itemType][level];
		}

		/// <summary>
		/// 获取最大等级
		/// </summary>
		public static int GetLevelCount(int itemType)
		{
			// Returns the highest valid level index, not the number of entries: 11 entries give
			// 10.
			return mConfigs[itemType].Length - 1;
		}
	}
}

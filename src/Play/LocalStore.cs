/*
 * Reads and writes a few integers in PlayerPrefs, returning 0 for a missing key and saving on
 * every set.
 */
using UnityEngine;

namespace Play
{
    /// <summary>
    /// 本地存储（PlayerPrefs），设置即保存
    /// </summary>
    public static class LocalStore
    {
        public static int Coin
        {
            get { return PlayerPrefs.GetInt("Coin", 0); }
            set { SetInt("Coin", value); }
        }

        public static int BestScore
        {
            get { return PlayerPrefs.GetInt("BestScore", 0); }
            set { SetInt("BestScore", value); }
        }

        public static int BestTime
        {
            get { return PlayerPrefs.GetInt("BestTime", 0); }
            set { SetInt("BestTime", value); }
        }

        /// <summary>
        /// 道具等级，0为第一级
        /// </summary>
        public static int GetLevel(int itemType)
        {
            // The key is "Level" followed by the item type number, so type 2 is stored under
            // "Level2".
            return PlayerPrefs.GetInt("Level" + itemType, 0);
        }

        public static void SetLevel(int itemType, int level)
        {
            SetInt("Level" + itemType, level);
        }

        private static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            // Saving after each write gets the value written out immediately, instead of depending
            // on a later save.
            PlayerPrefs.Save();
        }
    }
}

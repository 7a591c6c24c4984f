/*
 * Sends a score to a leaderboard through Unity's Social API from one shared instance, and logs the
 * result when the callback answers.
 */
using UnityEngine;

namespace Social
{
    /// <summary>
    /// 社交管理器
    /// </summary>
    public class SocialManager
    {
        public static readonly SocialManager Insance = new SocialManager();

        /// <summary>
        /// 上传成绩到排行榜
        /// </summary>
        public void ReportScore(string leaderboardId, int score)
        {
            // Returns at once; success or failure reaches only the log, never the caller.
            UnityEngine.Social.ReportScore(score, leaderboardId, success =>
            {
                Debug.Log("ReportScore " + score + " to " + leaderboardId + ": " + (success ? "success" : "failed"));
            });
        }
    }
}

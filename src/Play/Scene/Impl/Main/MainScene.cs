/*
 * Main menu scene. Joining runs the base steps (music, controllers, per-frame updates), then shows
 * a new main panel.
 */
using UnityEngine;

namespace Play.Scene.Impl.Main
{
    /// <summary>
    /// 主场景
    /// </summary>
    public class MainScene : SceneBase
    {
        public MainScene(IContext context, GameObject resGameObject) : base(context, resGameObject) { }

        /// <summary>
        /// 激活场景
        /// </summary>
        public override void OnJoinScene()
        {
            base.OnJoinScene();

            // 主界面
            Play.Main.MainPanel mainPanel = new Play.Main.MainPanel();
            // A new panel is created and shown on every join.
            mainPanel.Show();
        }

        /// <summary>
        /// 释放场景
        /// </summary>
        public override void OnLeaveScene()
        {
            base.OnLeaveScene();
        }
    }
}

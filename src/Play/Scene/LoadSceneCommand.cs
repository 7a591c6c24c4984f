/*
 * Chains the scene-load steps into one macro command that passes a single LoadSceneContent through
 * all of them.
 */
using Common.Command;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载场景命令。
/// 
/// 执行顺序：
/// 1. LeaveSceneCommand : 清除当前场景。
/// 2. ClearUICommand: 清理UI。
/// 3. LoadResourceCommand: 加载场景资源。
/// 4. InitSceneCommand: 实例化目标场景。
/// </summary>
namespace Play.Scene
{
    public class LoadSceneCommand : MacroCommand<LoadSceneContent>
    {
        public LoadSceneCommand() : base()
        {
        }

        /// <summary>
        /// Order matters here: LoadResourceCommand sets content.gameObject before InitSceneCommand
        /// passes it to the new scene.
        /// </summary>
        protected override void InitCommand()
        {
            AddSubCommand(new LeaveSceneCommand());
            AddSubCommand(new ClearUICommand());
            AddSubCommand(new LoadResourceCommand());
            AddSubCommand(new InitSceneCommand());
        }
    }
}

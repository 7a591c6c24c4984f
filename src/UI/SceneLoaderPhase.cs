/*
 * Holds string names of scene load phases, such as leaving a scene.
 */
namespace UI
{
    /// <summary>
    /// 场景加载阶段
    /// </summary>
    public class SceneLoaderPhase
    {
        public const string LeaveScene = "LeaveScene";
    }
}

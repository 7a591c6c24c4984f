/*
 * Declares what a scene controller must answer: joining, per-frame updates, leaving and disposal.
 */
namespace Play.Scene
{
    /// <summary>
    /// 场景控制器
    /// </summary>
    public interface ISceneController
    {
        void OnJoinScene();
        void Update(float time);
        void OnLeaveScene();
        void Dispose();
    }
}

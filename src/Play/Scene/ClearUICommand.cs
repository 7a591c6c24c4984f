/*
 * As a scene-load step, calls UIManager.Instance.Clear, then reports success with the content
 * unchanged.
 */
using Common.Command;
using UI;

namespace Play.Scene
{
    /// <summary>
    /// 清理UI命令
    /// </summary>
    public class ClearUICommand : Command<LoadSceneContent>
    {
        protected override void OnExecute()
        {
            UIManager.Instance.Clear();
            Success(content);
        }
    }
}

/*
 * Ends the current scene, if there is one, by leaving it, disposing it and clearing it, then
 * signals the LeaveScene phase.
 */
using Common.Command;
using UI;

namespace Play.Scene
{
    public class LeaveSceneCommand : Command<LoadSceneContent>
    {
        protected override void OnExecute()
        {
            SceneBase curScene = SceneLoader.Instance.CurScene;
            if (curScene != null)
            {
                curScene.OnLeaveScene();
                curScene.Dispose();
                SceneLoader.Instance.SetCurrentScene(null);
            }

            // This is invoked whether or not a scene was current.
            SceneLoader.Instance.Invoke(SceneLoaderPhase.LeaveScene);

            Success(content);
        }
    }
}

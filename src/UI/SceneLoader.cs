/*
 * Starts scene loads and relays load phases to listeners: LoadScene passes the names of the scene
 * being left and the new scene to a LoadSceneCommand, and Invoke dispatches a phase name.
 */
using Common.Event;
using Play.Scene;

namespace UI
{
    /// <summary>
    /// 场景加载器，向监听者派发加载阶段
    /// </summary>
    public class SceneLoader : EventDispatcher
    {
        public static readonly SceneLoader Instance = new SceneLoader();

        /// <summary>
        /// 当前场景
        /// </summary>
        public SceneBase CurScene { get; private set; }

        /// <summary>
        /// 离开当前场景，加载新场景
        /// </summary>
        public void LoadScene(string sceneName)
        {
            LoadSceneContent content = new LoadSceneContent();
            // On the first load CurScene is null, so the left scene is given as null; LoadScene
            // never sets CurScene itself, which changes only through SetCurrentScene.
            content.context = new SceneContext(CurScene == null ? null : CurScene.Info.SceneName, sceneName);
            new LoadSceneCommand().Execute(content);
        }

        public void SetCurrentScene(SceneBase scene)
        {
            CurScene = scene;
        }

        public void Invoke(string phase)
        {
            Dispatch(phase);
        }
    }
}

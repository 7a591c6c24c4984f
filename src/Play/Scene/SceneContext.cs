/*
 * Resolves the target scene's info from SceneConfig at construction, and the previous scene's info
 * too when a name is given.
 */
namespace Play.Scene
{
    public class SceneContext : IContext
    {
        public SceneContext(string sceneName) : this(null, sceneName)
        { }

        public SceneContext(string preSceneName, string sceneName)
        {
            PreSceneName = preSceneName;
            // A null or empty previous name leaves PreSceneInfo null, just as the one-argument
            // constructor does.
            if(!string.IsNullOrEmpty(PreSceneName))
            {
                PreSceneInfo = SceneConfig.GetSceneInfo(PreSceneName);
            }

            SceneName = sceneName;
            // This lookup always runs, so an unknown scene name throws here.
            Info = SceneConfig.GetSceneInfo(SceneName);
        }

        public string PreSceneName { get; private set; }
        public SceneInfo PreSceneInfo { get; private set; }
        public string SceneName { get; private set; }
        public SceneInfo Info { get; private set; }
    }

}

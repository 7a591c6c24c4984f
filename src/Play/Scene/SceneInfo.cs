/*
 * Immutable description of one scene: its name, prefab path, music path, and the class name that
 * InitSceneCommand instantiates.
 */
namespace Play.Scene
{
    public class SceneInfo 
    {
        public SceneInfo(string sceneName, string resPath, string backgroundMusic, string clsName)
        {
            SceneName = sceneName;
            ResPath = resPath;
            BackgroundMusic = backgroundMusic;
            ClsName = clsName;
        }
        public string SceneName { get; private set; }
        /// <summary>
        /// An empty value means LoadResourceCommand loads no prefab.
        /// </summary>
        public string ResPath { get; private set; }
        public string BackgroundMusic { get; private set; }
        public string ClsName { get; private set; }
    }

}

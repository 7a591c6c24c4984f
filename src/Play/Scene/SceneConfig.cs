/*
 * Static table mapping scene names to their info; only "main" and "battle" are registered.
 */
using System.Collections.Generic;

namespace Play.Scene
{
    public class SceneConfig
    {
        private static Dictionary<string, SceneInfo> DATA;

        static SceneConfig()
        {
            DATA = new Dictionary<string, SceneInfo>();
            DATA.Add("main", new SceneInfo("main", string.Empty, string.Empty, "Play.Scene.Impl.Main.MainScene"));
            DATA.Add("battle", new SceneInfo("battle", string.Empty, "audio/music_battle", "Play.Scene.Impl.Battle.BattleScene"));
        }

        public static SceneInfo GetSceneInfo(string sceneName)
        {
            // Unknown names throw KeyNotFoundException, and that includes any name passed in by
            // SceneContext.
            return DATA[sceneName];
        }
    }

}

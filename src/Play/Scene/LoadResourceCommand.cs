/*
 * When the info gives a path, instantiates the scene's prefab from Resources and stores it in the
 * content for InitSceneCommand.
 */
using Common.Command;
using UnityEngine;

namespace Play.Scene
{
    public class LoadResourceCommand : Command<LoadSceneContent>
    {
        protected override void OnExecute()
        {
            SceneInfo sceneInfo = content.context.Info;
            // With an empty path, content.gameObject is left unchanged; both configured scenes
            // have empty paths.
            if (!string.IsNullOrEmpty(sceneInfo.ResPath))
            {
                GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(sceneInfo.ResPath));
                content.gameObject = go;
            }
            Success(content);
        }
    }
}

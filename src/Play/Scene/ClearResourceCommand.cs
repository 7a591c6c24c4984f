/*
 * Asks Unity to unload unreferenced assets and reports success at once, without waiting for the
 * unload.
 */
using Common.Command;
using UnityEngine;

namespace Play.Scene
{
    public class ClearResourceCommand : Command<LoadSceneContent>
    {
        protected override void OnExecute()
        {
            Resources.UnloadUnusedAssets();

            Success(content);
        }
    }

}

/*
 * Final load step: creates the scene named in the context's info, makes it the current scene, then
 * joins it.
 */
using Common.Command;
using System;
using UI;
using UnityEngine;

namespace Play.Scene
{
    /// <summary>
    /// 初始化场景命令
    /// </summary>
    public class InitSceneCommand : Command<LoadSceneContent>
    {
        private SceneBase mScene;
        public InitSceneCommand()
        {

        }

        protected override void OnExecute()
        {
            string clsName = content.context.Info.ClsName;
            // Type.GetType needs the full name, such as "Play.Scene.Impl.Battle.BattleScene", and
            // the class needs a constructor taking (context, GameObject).
            Type type = Type.GetType(clsName);

            mScene = Activator.CreateInstance(type, content.context, content.gameObject) as SceneBase;
            SceneLoader.Instance.SetCurrentScene(mScene);
            mScene.OnJoinScene();

            Success(content);
        }
    }

}

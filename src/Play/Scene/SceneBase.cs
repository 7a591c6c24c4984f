/*
 * Base lifecycle for scenes. Controllers added with AddSceneController are told to join, in order,
 * on OnJoinScene. An EnterFrameManager listener added at the same time ticks them each frame with
 * Time.deltaTime. OnLeaveScene tells them to leave and removes that listener. Dispose disposes
 * them and destroys the scene's root object. Background music named in the context's scene info
 * plays on join and stops on leave.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Play.Scene
{
	/// <summary>
	/// 所有场景的基类
	/// </summary>
	public class SceneBase
    {
        /// <summary>
        /// 所有场景控制器
        /// </summary>
        private List<ISceneController> mSceneControllers = new List<ISceneController>();

        /// <summary>
        /// 上下文
        /// </summary>
        private IContext mContext;

        /// <summary>
        /// 场景资源
        /// </summary>
        private GameObject mResGameObject;

        /// <summary>
        /// 构造方法
        /// </summary>
        public SceneBase(IContext context, GameObject resGameObject)
        {
            // 上下文
            this.mContext = context;

            // 场景资源
            this.mResGameObject = resGameObject;
        }

        /// <summary>
        /// 上下文
        /// </summary>
        public IContext Context
        {
            get
            {
                return mContext;
            }
        }

        /// <summary>
        /// 场景资源
        /// </summary>
        public GameObject ResGameObject
        {
            get
            {
                return mResGameObject;
            }
        }

        /// <summary>
        /// 场景信息
        /// </summary>
        public SceneInfo Info
        {
            get
            {
                // Info is read through the context on every access.
                return mContext.Info;
            }
        }

        /// <summary>
        /// 添加一个场景控制器
        /// </summary>
        protected void AddSceneController(ISceneController controller)
        {
            // A controller added after joining is still updated each frame, because the list is
            // read every frame, but it misses OnJoinScene.
            mSceneControllers.Add(controller);
        }

        /// <summary>
        /// 表示某场景激活
        /// </summary>
        public virtual void OnJoinScene()
        {
            // 播放音效
            if (!string.IsNullOrEmpty(this.Info.BackgroundMusic))
            {
                // Music starts only when the scene info names a track.
                Audio.AudioManager.Instance.PlayBackgoundMusic(this.Info.BackgroundMusic);
            }

            // Controllers join before the frame listener is added, so each controller's first
            // update comes after its join.
            for (int i = 0; i < mSceneControllers.Count; ++i)
            {
                // 重置
                mSceneControllers[i].OnJoinScene();
            }

            // 添加到场景中
            Common.Manager.EnterFrameManager.Instance.AddListener(OnUpdate);
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        protected virtual void OnUpdate()
        {
            // Every controller gets the same frame's Time.deltaTime, in seconds.
            for (int i = 0; i < mSceneControllers.Count; ++i)
            {
                // 更新战场模型
                mSceneControllers[i].Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// 表示某场景释放
        /// </summary>
        public virtual void OnLeaveScene()
        {
            // 停止播放音效
            Audio.AudioManager.Instance.StopBackgroundMusic();

            // Music is stopped whether or not this scene started any.
            for (int i = 0; i < mSceneControllers.Count; ++i)
            {
                // 重置
                mSceneControllers[i].OnLeaveScene();
            }

            // 从场景中移除
            Common.Manager.EnterFrameManager.Instance.RemoveListener(OnUpdate);
        }

        /// <summary>
        /// 场景释放
        /// </summary>
        public virtual void Dispose()
        {
            // Call OnLeaveScene before Dispose. Dispose does not remove the OnUpdate listener, and
            // OnUpdate reads mSceneControllers, which is cleared below.
            for (int i = 0; i < mSceneControllers.Count; ++i)
            {
                // 重置
                mSceneControllers[i].Dispose();
            }

            // After this, AddSceneController and the lifecycle methods can no longer use the list.
            mSceneControllers = null;

            // 销毁场景
            if (mResGameObject != null)
            {
                // UnityEngine.Object.Destroy removes the scene's root object at the end of the
                // current frame.
                Object.Destroy(mResGameObject);
                mResGameObject = null;
            }
        }
    }
}

using Common.Command;
using UnityEngine;

namespace Play.Scene
{
    public class LoadSceneContent
    {
        /// <summary>
        /// 加载场景的上下文
        /// </summary>
        public IContext context;
        /// <summary>
        /// 场景资源
        /// </summary>
        public GameObject gameObject;
    }
}

/*
 * Base for screens: the constructor instantiates the prefab at resPath, keeps its object and
 * transform, then calls Init, which runs before any subclass constructor body, so overrides see
 * the object but not fields that body sets.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 界面基类：实例化界面资源后调用Init
    /// </summary>
    public class UIBase
    {
        protected UIBase(string resPath)
        {
            ResGameObject = Object.Instantiate(Resources.Load<GameObject>(resPath));
            ResTransform = ResGameObject.transform;
            Init();
        }

        public GameObject ResGameObject { get; private set; }

        public Transform ResTransform { get; private set; }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected virtual void Init()
        {
        }
    }
}

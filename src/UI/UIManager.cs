/*
 * Keeps screens under one root object, grouped into numbered layer children made on demand, and
 * tracks them so Clear can remove and destroy all of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 界面管理器：界面按层放在UIRoot下
    /// </summary>
    public class UIManager
    {
        public static readonly UIManager Instance = new UIManager();

        private Transform mRoot;
        private List<UIBase> mUIs = new List<UIBase>();

        /// <summary>
        /// 添加界面到某层
        /// </summary>
        public void AddUI(UIBase ui, int layer)
        {
            // Passing false keeps the screen's local position, rotation and scale rather than its
            // world ones.
            ui.ResTransform.SetParent(GetLayer(layer), false);
            mUIs.Add(ui);
        }

        /// <summary>
        /// 移除界面，destroy为true时销毁
        /// </summary>
        public void RemoveUI(UIBase ui, bool destroy)
        {
            // A screen that is not tracked is still detached, and destroyed if asked.
            mUIs.Remove(ui);
            ui.ResTransform.SetParent(null, false);
            if (destroy)
            {
                Object.Destroy(ui.ResGameObject);
            }
        }

        /// <summary>
        /// 移除并销毁所有界面
        /// </summary>
        public void Clear()
        {
            // Iterates a copy because RemoveUI removes from mUIs during the loop.
            foreach (UIBase ui in mUIs.ToArray())
            {
                RemoveUI(ui, true);
            }
        }

        private Transform GetLayer(int layer)
        {
            // The root is made on first use; Unity's null check also catches a root whose object
            // has been destroyed, so a new one is made.
            if (mRoot == null)
            {
                mRoot = new GameObject("UIRoot").transform;
            }
            // Layer 2, for example, lives in a child named "Layer2", made once and reused.
            Transform layerTransform = mRoot.Find("Layer" + layer);
            if (layerTransform == null)
            {
                layerTransform = new GameObject("Layer" + layer).transform;
                layerTransform.SetParent(mRoot, false);
            }
            return layerTransform;
        }
    }
}

/*
 * Calls each registered action once per Update of its single GameObject, in the order they were
 * added. TouchManager uses it to poll input every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Common.Manager
{
    /// <summary>
    /// 每帧回调管理器
    /// </summary>
    public class EnterFrameManager : MonoBehaviour
    {
        public static readonly EnterFrameManager Instance = new GameObject("EnterFrameManager").AddComponent<EnterFrameManager>();

        private List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction listener)
        {
            mListeners.Add(listener);
        }

        public void RemoveListener(UnityAction listener)
        {
            mListeners.Remove(listener);
        }

        private void Update()
        {
            // Uses the same snapshot pattern as EventDispatcher.Dispatch: a listener removed
            // mid-frame is skipped, one added mid-frame first runs next frame, and a duplicate
            // runs twice.
            foreach (UnityAction listener in mListeners.ToArray())
            {
                if (mListeners.Contains(listener))
                {
                    listener();
                }
            }
        }
    }
}

/*
 * Component that forwards pointer clicks on its GameObject to listeners added from code.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Common.UI
{
    /// <summary>
    /// 按钮点击触发器
    /// </summary>
    public class ButtonClickTrigger : MonoBehaviour, IPointerClickHandler
    {
        private UnityEvent mOnClick = new UnityEvent();

        /// <summary>
        /// 获取对象上的触发器，没有则添加
        /// </summary>
        public static ButtonClickTrigger Get(GameObject go)
        {
            // Get returns an existing trigger when there is one, so every caller adds to the same
            // list, and listeners run in the order they were added.
            ButtonClickTrigger trigger = go.GetComponent<ButtonClickTrigger>();
            if (trigger == null)
            {
                trigger = go.AddComponent<ButtonClickTrigger>();
            }
            return trigger;
        }

        public void AddClickListener(UnityAction listener)
        {
            mOnClick.AddListener(listener);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The pointer data is not passed on; listeners take no arguments.
            mOnClick.Invoke();
        }
    }
}

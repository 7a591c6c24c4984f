/*
 * Turns the left mouse button into touch events every frame through an EnterFrameManager listener.
 * That listener is registered when Instance is first created, and subscribers attach through the
 * inherited EventDispatcher methods.
 */
using Common.Event;
using Common.Manager;
using UnityEngine;

namespace Common.Touch
{
    /// <summary>
    /// 触摸管理器：每帧读取鼠标并派发触摸事件
    /// </summary>
    public class TouchManager : EventDispatcher
    {
        public static readonly TouchManager Instance = new TouchManager();

        private Vector3 mLastPosition;

        private TouchManager()
        {
            EnterFrameManager.Instance.AddListener(OnEnterFrame);
        }

        private void OnEnterFrame()
        {
            Vector3 position = Input.mousePosition;
            // The branches are exclusive, so a press frame sends only TouchStart. Movement is
            // measured from the press position starting on the next frame.
            if (Input.GetMouseButtonDown(0))
            {
                mLastPosition = position;
                Dispatch(TouchEvent.TouchStart);
            }
            else if (Input.GetMouseButton(0))
            {
                if (position != mLastPosition)
                {
                    TouchMoveData data = new TouchMoveData();
                    // The offset is the screen delta since the last press or move, with z dropped
                    // in the Vector2 conversion: a press at (100, 200) followed by (110, 195)
                    // gives (10, -5).
                    data.offset = position - mLastPosition;
                    mLastPosition = position;
                    Dispatch(TouchEvent.TouchMove, data);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // TouchEnd carries no data, and any movement on the release frame is not reported.
                Dispatch(TouchEvent.TouchEnd);
            }
        }
    }
}

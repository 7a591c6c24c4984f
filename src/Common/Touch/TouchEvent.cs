/*
 * Event type strings that TouchManager dispatches for a left-button press, movement while held,
 * and release.
 */
namespace Common.Touch
{
    /// <summary>
    /// 触摸事件类型
    /// </summary>
    public class TouchEvent
    {
        public const string TouchStart = "TouchStart";
        public const string TouchMove = "TouchMove";
        public const string TouchEnd = "TouchEnd";
    }
}

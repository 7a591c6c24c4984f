using UnityEngine;

namespace Common.Touch
{
    /// <summary>
    /// 触摸移动数据
    /// </summary>
    public class TouchMoveData
    {
        /// <summary>
        /// 与上一帧相比的移动（像素）
        /// </summary>
        public Vector2 offset;
    }
}

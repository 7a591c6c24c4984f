/*
 * Sets the color of every Image on a transform and its descendants: gray to dim them, white to
 * restore them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common.UI
{
    /// <summary>
    /// UI工具
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// 图片置灰（含自身与子节点）
        /// </summary>
        public static void GrayImage(Transform transform)
        {
            SetImageColor(transform, Color.gray);
        }

        /// <summary>
        /// 图片恢复原色
        /// </summary>
        public static void UnGrayImage(Transform transform)
        {
            SetImageColor(transform, Color.white);
        }

        private static void SetImageColor(Transform transform, Color color)
        {
            // Without includeInactive, Images on inactive objects are skipped. Un-graying sets
            // white, so an Image tinted some other color before graying comes back white.
            foreach (Image image in transform.GetComponentsInChildren<Image>())
            {
                image.color = color;
            }
        }
    }
}

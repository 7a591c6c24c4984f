// Stand-in for DOTween's DG.Tweening.ShortcutExtensions (DOTween cannot be had here): the DO... tweens of
// Transform and SpriteRenderer, and DOKill.
using System;
using UnityEngine;

namespace DG.Tweening
{

    /// <summary>
    /// Tweens started from a component
    /// </summary>
    public static class ShortcutExtensions
    {

        /// <summary>
        /// Moves to a world position
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, value => target.position = value, endValue, duration);
        }

        /// <summary>
        /// Moves only x
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, 0, () => target.position, value => target.position = value, endValue, duration);
        }

        /// <summary>
        /// Moves only y
        /// </summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, 1, () => target.position, value => target.position = value, endValue, duration);
        }

        /// <summary>
        /// Scales to a local scale
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, value => target.localScale = value, endValue, duration);
        }

        /// <summary>
        /// Scales only y
        /// </summary>
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, 1, () => target.localScale, value => target.localScale = value, endValue, duration);
        }

        /// <summary>
        /// Turns to Euler angles, tweening the angles
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => Floats(target.rotation.eulerAngles),
                value => target.rotation = Quaternion.Euler(value[0], value[1], value[2]), Floats(endValue), duration, true));
        }

        /// <summary>
        /// Tweens the color
        /// </summary>
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => new float[] { target.color.r, target.color.g, target.color.b, target.color.a },
                value =>
                {
                    Color color = target.color;
                    color.r = value[0];
                    color.g = value[1];
                    color.b = value[2];
                    color.a = value[3];
                    target.color = color;
                }, new float[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration, false));
        }

        /// <summary>
        /// Stops the tweens of this target without completing them
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }

        internal static Tweener Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => Floats(getter()),
                value => setter(new Vector3(value[0], value[1], value[2])), Floats(endValue), duration, false));
        }

        /// <summary>
        /// Tweens only x (axis 0) or y (axis 1) of a vector
        /// </summary>
        private static Tweener Axis(object target, int axis, Func<Vector3> getter, Action<Vector3> setter, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => new float[] { axis == 0 ? getter().x : getter().y }, value =>
            {
                Vector3 vector = getter();
                if (axis == 0)
                {
                    vector.x = value[0];
                }
                else
                {
                    vector.y = value[0];
                }
                setter(vector);
            }, new float[] { endValue }, duration, false));
        }

        private static float[] Floats(Vector3 vector)
        {
            return new float[] { vector.x, vector.y, vector.z };
        }

    }

}

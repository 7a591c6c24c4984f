// Stand-in for DOTween's DG.Tweening.DOTween (DOTween cannot be had here): makes tweens and sequences and runs
// them every frame by Time.deltaTime through a hidden MonoBehaviour made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{

    /// <summary>
    /// What DOTween would log; the stand-in logs nothing
    /// </summary>
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    /// <summary>
    /// How a tween repeats: from its start again, or back and forth
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// A tween's callback
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Entry point: Init, generic tweens and sequences
    /// </summary>
    public static class DOTween
    {

        /// <summary>
        /// Tweens playing on their own, in the order made
        /// </summary>
        internal static List<Tween> mTweens = new List<Tween>();

        /// <summary>
        /// The hidden behaviour that runs the tweens
        /// </summary>
        private static Runner mRunner;

        /// <summary>
        /// Makes the runner; recycling, safe mode and logging have no effect here
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            if (mRunner == null)
            {
                mRunner = new GameObject("[DOTween]").AddComponent<Runner>();
            }
        }

        /// <summary>
        /// Tweens a value through its getter and setter
        /// </summary>
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return ShortcutExtensions.Vector(null, getter, setter, endValue, duration);
        }

        /// <summary>
        /// Makes an empty sequence
        /// </summary>
        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Init();
            tween.mFrame = EngineLoop.mFrame;
            mTweens.Add(tween);
            return tween;
        }

        internal static void Kill(object target)
        {
            mTweens.RemoveAll(tween => target != null && tween.mTarget == target);
        }

        /// <summary>
        /// Runs the tweens once a frame; a tween made in this frame starts in the next
        /// </summary>
        private class Runner : MonoBehaviour
        {

            private void Update()
            {
                // A snapshot, as callbacks may make or kill tweens.
                foreach (Tween tween in mTweens.ToArray())
                {
                    if (tween.mFrame != EngineLoop.mFrame && mTweens.Contains(tween))
                    {
                        tween.Goto(tween.mTime + Time.deltaTime);
                        if (tween.mTime >= tween.Duration())
                        {
                            mTweens.Remove(tween);
                            tween.Complete();
                        }
                    }
                }
            }

        }

    }

}

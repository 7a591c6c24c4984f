// Stand-in for DOTween's DG.Tweening.Tween, Tweener and Sequence (DOTween cannot be had here): linear tweens
// with loops, relative ends and completion callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{

    /// <summary>
    /// A tween or a sequence: loops, callback and play position
    /// </summary>
    public abstract class Tween
    {

        internal object mTarget;
        internal long mFrame;
        internal float mTime;
        internal float mDuration;
        internal float mAt;
        private bool mStarted;
        private int mLoops = 1;
        private LoopType mLoopType;
        private TweenCallback mOnComplete;

        /// <summary>
        /// Repeats it loops times (-1 for ever)
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            mLoops = loops;
            mLoopType = loopType;
            return this;
        }

        /// <summary>
        /// Called once when all loops have ended
        /// </summary>
        public Tween OnComplete(TweenCallback action)
        {
            mOnComplete = action;
            return this;
        }

        /// <summary>
        /// Length with all loops
        /// </summary>
        public float Duration()
        {
            return mLoops < 0 ? float.PositiveInfinity : mDuration * mLoops;
        }

        internal void Complete()
        {
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }

        /// <summary>
        /// Shows the state at the given time since the start (ending each loop passed on the way)
        /// </summary>
        internal void Goto(float time)
        {
            time = Math.Min(time, Duration());
            if (mStarted && time == mTime)
            {
                return;
            }
            int from = Loop(mTime);
            if (mStarted && from < Loop(time))
            {
                Render(mLoopType == LoopType.Yoyo && from % 2 == 1 ? 0 : mDuration);
            }
            mStarted = true;
            mTime = time;
            float position = time - Loop(time) * mDuration;
            Render(mLoopType == LoopType.Yoyo && Loop(time) % 2 == 1 ? mDuration - position : position);
        }

        private int Loop(float time)
        {
            return mDuration > 0 ? Math.Min((int)(time / mDuration), mLoops < 0 ? int.MaxValue : mLoops - 1) : 0;
        }

        /// <summary>
        /// Shows the state at the given position within one loop
        /// </summary>
        internal abstract void Render(float position);

    }

    /// <summary>
    /// A tween of one value from its value at the start to an end
    /// </summary>
    public class Tweener : Tween
    {

        private Func<float[]> mGetter;
        private Action<float[]> mSetter;
        private float[] mEnd;
        private float[] mFrom;
        private float[] mTo;
        private bool mRelative;
        private bool mAngles;

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] end, float duration, bool angles)
        {
            mTarget = target;
            mGetter = getter;
            mSetter = setter;
            mEnd = end;
            mDuration = duration;
            mAngles = angles;
        }

        /// <summary>
        /// Makes the end an offset from the start
        /// </summary>
        public Tweener SetRelative()
        {
            mRelative = true;
            return this;
        }

        internal override void Render(float position)
        {
            if (mFrom == null)
            {
                // The start is read when the tween first runs.
                mFrom = mGetter();
                mTo = new float[mFrom.Length];
                for (int i = 0; i < mFrom.Length; i++)
                {
                    mTo[i] = mRelative ? mFrom[i] + mEnd[i] : mEnd[i];
                    if (mAngles && !mRelative)
                    {
                        // The shorter way round to an absolute angle.
                        mFrom[i] = mTo[i] + ((mFrom[i] - mTo[i]) % 360 + 540) % 360 - 180;
                    }
                }
            }
            float t = mDuration > 0 ? position / mDuration : 1;
            float[] value = new float[mFrom.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = mFrom[i] + (mTo[i] - mFrom[i]) * t;
            }
            mSetter(value);
        }

    }

    /// <summary>
    /// Tweens placed on one timeline, played as one tween
    /// </summary>
    public class Sequence : Tween
    {

        private List<Tween> mTweens = new List<Tween>();
        private float mLastAt;
        private float mPosition;

        /// <summary>
        /// Adds a tween at the end
        /// </summary>
        public Sequence Append(Tween tween)
        {
            return Insert(mDuration, tween);
        }

        /// <summary>
        /// Adds a tween at the start of the one added before
        /// </summary>
        public Sequence Join(Tween tween)
        {
            return Insert(mLastAt, tween);
        }

        /// <summary>
        /// Adds a tween at a time; it no longer plays on its own
        /// </summary>
        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.mTweens.Remove(tween);
            tween.mAt = mLastAt = atPosition;
            mTweens.Add(tween);
            mDuration = Math.Max(mDuration, atPosition + tween.Duration());
            return this;
        }

        internal override void Render(float position)
        {
            // Backwards, the tweens are undone from the last to the first.
            bool back = position < mPosition;
            mPosition = position;
            for (int i = 0; i < mTweens.Count; i++)
            {
                Tween tween = mTweens[back ? mTweens.Count - 1 - i : i];
                if (position >= tween.mAt || tween.mTime > 0)
                {
                    tween.Goto(Math.Max(position - tween.mAt, 0));
                }
            }
        }

    }

}

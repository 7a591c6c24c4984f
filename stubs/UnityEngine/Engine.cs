// Stand-in for Unity's player loop (Unity cannot be had here): Behaviour, MonoBehaviour with its messages
// (Awake, Start, Update, found by reflection) and coroutines, Time and Input. EngineLoop.RunFrame and
// Input.SetMouse are the stand-in's own calls (not Unity API), made by the host to run a frame and move the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A script: Awake when added, Start before its first Update, Update once a frame while enabled
    /// and active.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        /// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step();
            EngineLoop.mCoroutines.Add(coroutine);
            return coroutine;
        }
    }

    /// <summary>A running coroutine: `yield return null` waits a frame, a WaitForSeconds waits that long.</summary>
    public sealed class Coroutine
    {
        private readonly MonoBehaviour mOwner;
        private readonly IEnumerator mRoutine;
        private long mFrame;
        private double mTime;
        private bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
        }

        /// <summary>Stops when done, or when its behaviour is destroyed or its object inactive.</summary>
        internal bool Alive => !mDone && !mOwner.mDestroyed && mOwner.gameObject.activeInHierarchy;
        internal bool Ready => EngineLoop.mFrame >= mFrame && Time.mTime + 1e-6 >= mTime;

        internal void Step()
        {
            mDone = !mRoutine.MoveNext();
            WaitForSeconds wait = mDone ? null : mRoutine.Current as WaitForSeconds;
            mFrame = EngineLoop.mFrame + 1;
            mTime = Time.mTime + (wait == null ? 0 : wait.mSeconds);
        }
    }

    /// <summary>Makes a coroutine wait, by frame time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    /// <summary>Frame time; it advances only by the frames run.</summary>
    public static class Time
    {
        internal static double mTime;

        public static float deltaTime { get; internal set; }
        public static float time => (float)mTime;
        public static float realtimeSinceStartup => (float)mTime;
    }

    /// <summary>The mouse, as the host sets it.</summary>
    public static class Input
    {
        private static Vector3 mPosition;
        private static Vector3 mNextPosition;
        private static bool mPressed;
        private static bool mNextPressed;
        private static bool mDown;
        private static bool mUp;

        public static Vector3 mousePosition => mPosition;
        public static bool GetMouseButton(int button) => button == 0 && mPressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && mDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mUp;

        /// <summary>Stand-in only: what the mouse (button 0) does from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mNextPosition = position;
            mNextPressed = pressed;
        }

        internal static void NextFrame()
        {
            mDown = mNextPressed && !mPressed;
            mUp = !mNextPressed && mPressed;
            mPressed = mNextPressed;
            mPosition = mNextPosition;
        }
    }

    /// <summary>Stand-in only: the frame loop that the host drives.</summary>
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> mBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        internal static long mFrame;
        private static readonly Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs one frame: time and input advance; each live MonoBehaviour that is enabled and active
        /// gets Start once, then Update (those added meanwhile wait for the next frame); then the coroutines
        /// move on.</summary>
        public static void RunFrame(float deltaTime)
        {
            mFrame++;
            Time.deltaTime = deltaTime;
            Time.mTime += deltaTime;
            Input.NextFrame();
            MonoBehaviour[] behaviours = mBehaviours.ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.mStarted && IsRunning(behaviour))
                {
                    behaviour.mStarted = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.mStarted && IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in mCoroutines.ToArray())
            {
                if (coroutine.Alive && coroutine.Ready)
                {
                    coroutine.Step();
                }
            }
            mCoroutines.RemoveAll(coroutine => !coroutine.Alive);
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.mDestroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>A new live behaviour: it joins the loop and gets its Awake.</summary>
        internal static void Add(MonoBehaviour behaviour)
        {
            behaviour.mStarted = false;
            mBehaviours.Add(behaviour);
            Send(behaviour, "Awake");
        }

        /// <summary>Calls the behaviour's method of this name (any visibility, no parameters) if it has one;
        /// an IEnumerator it returns runs as a coroutine.</summary>
        internal static bool Send(MonoBehaviour behaviour, string method)
        {
            Type type = behaviour.GetType();
            if (!mMethods.TryGetValue((type, method), out MethodInfo info))
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = t.GetMethod(method, flags, null, Type.EmptyTypes, null);
                }
                mMethods[(type, method)] = info;
            }
            if (info != null && info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
            return info != null;
        }
    }
}

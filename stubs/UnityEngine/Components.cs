// Stand-in for Unity's built-in components and assets (Unity cannot be had here): Camera, SpriteRenderer,
// Animator, AudioSource and AudioClip (no sound device: a source only knows whether it is playing), and
// Resources, which reads object layouts and sounds from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A camera; the first one made is Camera.main.</summary>
    public sealed class Camera : Behaviour
    {
        private static Camera mMain;

        public Camera()
        {
            mMain = mMain ?? this;
        }

        public static Camera main => mMain;
        public float orthographicSize { get; set; } = 5;
    }

    /// <summary>Draws a sprite (nothing is drawn here) in a color.</summary>
    public sealed class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Plays animation states; here it only keeps the state it was told.</summary>
    public sealed class Animator : Behaviour
    {
        internal int mState;

        public void Play(int stateNameHash)
        {
            mState = stateNameHash;
        }

        /// <summary>A hash of a state name that is the same in every run (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }
    }

    /// <summary>A sound asset, with its length in seconds.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>Plays a clip; a clip that does not loop stops playing after its length.</summary>
    public sealed class AudioSource : Behaviour
    {
        private bool mPlaying;
        private double mStart;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => mPlaying && clip != null && (loop || Time.mTime - mStart < clip.length);

        public void Play()
        {
            mPlaying = true;
            mStart = Time.mTime;
        }

        public void Stop()
        {
            mPlaying = false;
        }
    }

    /// <summary>Loads assets from Resources/ beside the program: Load&lt;GameObject&gt; reads a layout
    /// (&lt;path&gt;.prefab: one object a line, its path below the root, then its component type names; "." is
    /// the root, named after the file) as a template outside the scene; Load&lt;AudioClip&gt; finds &lt;path&gt;.wav.
    /// Assets are kept per path; a missing one is null.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> mAssets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!mAssets.TryGetValue(key, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                if (typeof(T) == typeof(GameObject) && File.Exists(file + ".prefab"))
                {
                    asset = LoadLayout(path, File.ReadAllLines(file + ".prefab"));
                }
                else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
                {
                    byte[] data = File.ReadAllBytes(file + ".wav");
                    int rate = data.Length >= 44 ? BitConverter.ToInt32(data, 28) : 0;
                    asset = new AudioClip { name = Path.GetFileName(path), length = rate > 0 ? (data.Length - 44) / (float)rate : 0 };
                }
                mAssets[key] = asset;
            }
            return asset as T;
        }

        /// <summary>Nothing to unload here.</summary>
        public static void UnloadUnusedAssets()
        {
        }

        private static GameObject LoadLayout(string path, string[] lines)
        {
            GameObject root = new GameObject(Path.GetFileName(path), false);
            foreach (string line in lines)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                Transform t = root.transform;
                foreach (string part in words[0] == "." ? new string[0] : words[0].Split('/'))
                {
                    Transform child = t.Find(part);
                    if (child == null)
                    {
                        child = new GameObject(part, false).transform;
                        child.SetParent(t, false);
                    }
                    t = child;
                }
                for (int i = 1; i < words.Length; i++)
                {
                    t.gameObject.AddComponent(ComponentType(words[i], path));
                }
            }
            return root;
        }

        /// <summary>The Component subclass of this short name among the loaded assemblies.</summary>
        private static Type ComponentType(string name, string path)
        {
            if (!mTypes.TryGetValue(name, out Type type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    type = Array.Find(types, t => t != null && t.Name == name && !t.IsAbstract && t.IsSubclassOf(typeof(Component)));
                    if (type != null)
                    {
                        break;
                    }
                }
                mTypes[name] = type ?? throw new ArgumentException("layout " + path + ": no component type " + name);
            }
            return type;
        }
    }
}

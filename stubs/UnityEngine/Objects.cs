// Stand-in for Unity's object model (Unity cannot be had here): Object, GameObject, Component and Transform.
// Objects made with `new GameObject` or Instantiate are live (the scene); objects loaded by Resources are
// templates outside it. Destroy acts at once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of all engine objects: a name, copying, destroying and finding.</summary>
    public class Object
    {
        private string mName;
        internal bool mDestroyed;

        public virtual string name
        {
            get => mName;
            set => mName = value;
        }

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>A live copy of a game object with its whole hierarchy and its components' state (for a
        /// component, of its game object, giving the component's copy), placed at the original's world position.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            Transform copy = source.Copy(null, copies).transform;
            copy.name = source.name + "(Clone)";
            copy.mLocalPosition = source.transform.position;
            copy.mLocalRotation = source.transform.rotation;
            foreach (Object o in copies.Values)
            {
                if (o is MonoBehaviour behaviour)
                {
                    EngineLoop.Add(behaviour);
                }
            }
            return (T)copies[original];
        }

        /// <summary>Destroys a game object with its children, or removes a component.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.mDestroyed)
            {
                go.transform.SetParent(null, false);
                go.KillTree();
            }
            else if (obj is Component component && !(obj is Transform) && !component.mDestroyed)
            {
                component.gameObject.mComponents.Remove(component);
                component.Kill();
            }
        }

        internal void Kill()
        {
            mDestroyed = true;
            if (this is MonoBehaviour behaviour)
            {
                EngineLoop.mBehaviours.Remove(behaviour);
            }
        }

        /// <summary>The live objects of a type on active game objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.mLiveObjects)
            {
                if (go.activeInHierarchy)
                {
                    if (go is T t)
                    {
                        found.Add(t);
                    }
                    go.Collect(found, false);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>An object in the scene: a transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> mLiveObjects = new List<GameObject>();
        internal List<Component> mComponents = new List<Component>();
        private bool mActiveSelf = true;
        private bool mLive;

        /// <summary>A live object at the root of the scene.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            mLive = live;
            AddComponent(typeof(Transform));
            if (live)
            {
                mLiveObjects.Add(this);
            }
        }

        public Transform transform => (Transform)mComponents[0];
        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return mActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            mActiveSelf = value;
        }

        /// <summary>Adds a component; a MonoBehaviour on a live object gets its Awake at once.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            mComponents.Add(component);
            if (mLive && component is MonoBehaviour behaviour)
            {
                EngineLoop.Add(behaviour);
            }
            return component;
        }

        /// <summary>The first component that is a T (a class or an interface), or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component component in mComponents)
            {
                if (component is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        internal void Collect<T>(List<T> found, bool children)
        {
            foreach (Component component in mComponents)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            if (!children)
            {
                return;
            }
            foreach (Transform child in transform.mChildren)
            {
                if (child.gameObject.mActiveSelf)
                {
                    child.gameObject.Collect(found, true);
                }
            }
        }

        /// <summary>The first live active object with this name, or whose path ends with this path
        /// ("A/B"; "/A/B" from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in mLiveObjects)
            {
                Transform t = go.transform;
                for (int i = parts.Length - 1; i >= 0 && t != null && t.name == parts[i]; i--)
                {
                    t = t.parent;
                    if (i == 0 && go.activeInHierarchy && (t == null || !name.StartsWith("/")))
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        /// <summary>Calls the method of this name (no parameters) on each MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in mComponents.ToArray())
            {
                received |= component is MonoBehaviour behaviour && EngineLoop.Send(behaviour, methodName);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>A live copy of this object and its children under a parent; copies maps each original to its copy.</summary>
        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)Clone();
            copy.mLive = true;
            copy.mComponents = new List<Component>();
            copies[this] = copy;
            mLiveObjects.Add(copy);
            foreach (Component component in mComponents)
            {
                Component c = (Component)component.Clone();
                c.mGameObject = copy;
                copy.mComponents.Add(c);
                copies[component] = c;
            }
            copy.transform.mChildren = new List<Transform>();
            copy.transform.mParent = null;
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform.mChildren)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }

        internal void KillTree()
        {
            Kill();
            mLiveObjects.Remove(this);
            foreach (Component component in mComponents)
            {
                component.Kill();
            }
            foreach (Transform child in transform.mChildren)
            {
                child.gameObject.KillTree();
            }
        }
    }

    /// <summary>A part of a game object.</summary>
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject.transform;

        public override string name
        {
            get => mGameObject.name;
            set => mGameObject.name = value;
        }

        public T GetComponent<T>() => mGameObject.GetComponent<T>();

        /// <summary>The T components of this object and its descendants, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (mGameObject.activeInHierarchy)
            {
                mGameObject.Collect(found, true);
            }
            return found.ToArray();
        }
    }

    /// <summary>Position, rotation and scale in a hierarchy of parents and children.</summary>
    public sealed class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        internal Vector3 mLocalPosition;
        internal Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;

        public Transform parent => mParent;
        public int childCount => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];

        public Vector3 localPosition
        {
            get => mLocalPosition;
            set => mLocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => mLocalRotation;
            set => mLocalRotation = value;
        }

        public Vector3 localScale
        {
            get => mLocalScale;
            set => mLocalScale = value;
        }

        private Vector3 lossyScale => mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);

        /// <summary>World position: parent.position + parent.rotation * (parent's scale ⊙ localPosition).</summary>
        public Vector3 position
        {
            get => mParent == null ? mLocalPosition
                : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, mLocalPosition);
            set => mLocalPosition = mParent == null ? value
                : Vector3.Unscale(mParent.rotation.Inverse() * (value - mParent.position), mParent.lossyScale);
        }

        public Quaternion rotation
        {
            get => mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation;
            set => mLocalRotation = mParent == null ? value : mParent.rotation.Inverse() * value;
        }

        /// <summary>Moves under a parent (null: the root); worldPositionStays keeps the world position,
        /// rotation and scale, otherwise the local ones are kept.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 position = this.position;
            Vector3 scale = lossyScale;
            Quaternion rotation = this.rotation;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
                mLocalScale = parent == null ? scale : Vector3.Unscale(scale, parent.lossyScale);
            }
        }

        /// <summary>The descendant at a path of child names ("A/B"), or null.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.mChildren.Find(child => child.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
    }
}

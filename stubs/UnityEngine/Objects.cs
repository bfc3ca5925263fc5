// Stand-in for the Unity engine (not Unity itself): a real GameObject/Component/Transform
// hierarchy, with the MonoBehaviour messages sent by FrameLoop. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();

        public virtual string name { get; set; }
        internal bool destroyed;

        public Object()
        {
            live.Add(this);
        }

        /// <summary>
        /// Every live object of the type whose game object is active.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return live.FindAll(o => type.IsInstanceOfType(o) && (!(o is Component) || ((Component)o).gameObject.activeInHierarchy)).ToArray();
        }

        /// <summary>
        /// A copy of a game object, or of a component's game object (then the copy's component):
        /// its whole tree with its components and their public fields, references into the tree
        /// pointing into the copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }

        /// <summary>
        /// A copy as Instantiate makes it, put at the position with the rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Cloner.Clone(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.localRotation = rotation;
            return copy;
        }

        /// <summary>
        /// As in Unity, the object goes away at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                FrameLoop.pendingDestroy.Add(obj);
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
            live.Remove(this);
        }

        // A destroyed object compares equal to null, as Unity's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform trans;
        private bool selfActive = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.Attach(this);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy)
            {
                trans.ActiveChanged(!was);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                T t = c as T;
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// The components of the type on the object and its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            trans.Collect(found);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// The active object with that name, or with that path of names from a root, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (Object o in FindObjectsOfType(typeof(Transform)))
            {
                Transform t = (Transform)o;
                if (t.parent == null)
                {
                    Transform found = name.Contains("/") ? (t.name == name.Split('/')[0] ? t.Find(name.Substring(name.IndexOf('/') + 1)) : null) : t.FindActiveInTree(name);
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method on every behaviour of the object that has it; logs when none has.
        /// </summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.SendMessageToSelf(methodName))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.Attach(this);
            return c;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in new List<Transform>(trans.children))
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in new List<Component>(components))
            {
                c.DestroyNow();
            }
            trans.SetParent(null);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        private GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return go.GetComponentsInChildren<T>();
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        internal virtual void Attach(GameObject owner)
        {
            go = owner;
            owner.components.Add(this);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            go.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTrans;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTrans; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Reparenting keeps the local position, scale and rotation values as they are and sends no
        /// OnEnable or OnDisable. Unity's SetParent keeps the world position by default, and it
        /// notifies behaviours when the move changes whether the object is active in the hierarchy.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTrans != null)
            {
                parentTrans.children.Remove(this);
            }
            parentTrans = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        /// <summary>
        /// The child at that path of names below this transform, or null.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        internal Transform FindActiveInTree(string objectName)
        {
            if (name == objectName && gameObject.activeInHierarchy)
            {
                return this;
            }
            foreach (Transform child in children)
            {
                Transform found = child.FindActiveInTree(objectName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 lossyScale
        {
            get { return parentTrans == null ? localScale : Vector3.Scale(parentTrans.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTrans == null ? localPosition : parentTrans.TransformPoint(localPosition); }
            set { localPosition = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Local space of this transform to world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            // Only scale and position are applied. localRotation is ignored here and in
            // InverseTransformPoint, position and lossyScale, unlike Unity, where the rotation
            // also turns the point.
            Vector3 inParent = Vector3.Scale(localScale, p) + localPosition;
            return parentTrans == null ? inParent : parentTrans.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTrans == null ? p : parentTrans.InverseTransformPoint(p);
            Vector3 d = inParent - localPosition;
            return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
        }

        /// <summary>
        /// Moves along the local axes by a distance in world units, as Unity's Space.Self does.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position = position + new Vector3(x, y, z);
        }

        internal void Collect<T>(List<T> found) where T : class
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in gameObject.components)
            {
                if (c is T)
                {
                    found.Add(c as T);
                }
            }
            foreach (Transform child in children)
            {
                child.Collect(found);
            }
        }

        internal void ActiveChanged(bool nowActive)
        {
            foreach (Component c in new List<Component>(gameObject.components))
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    b.ActiveChanged(nowActive);
                }
            }
            foreach (Transform child in new List<Transform>(children))
            {
                if (child.gameObject.activeInHierarchy == nowActive)
                {
                    child.ActiveChanged(nowActive);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    EnabledChanged(value);
                }
            }
        }

        internal virtual void ActiveChanged(bool nowActive)
        {
            if (isEnabled)
            {
                EnabledChanged(nowActive);
            }
        }

        internal virtual void EnabledChanged(bool nowEnabled)
        {
        }
    }

    /// <summary>
    /// Awake and OnEnable run when the component is added to an active object; Start, Update and
    /// LateUpdate run from FrameLoop.Tick; OnDisable and OnDestroy when it goes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the method of that name with no arguments, if the behaviour has one; true if it had.
        /// </summary>
        internal bool SendMessageToSelf(string message)
        {
            Dictionary<string, MethodInfo> table;
            Type type = GetType();
            if (!messages.TryGetValue(type, out table))
            {
                messages[type] = table = new Dictionary<string, MethodInfo>();
            }
            MethodInfo method;
            if (!table.TryGetValue(message, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                table[message] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a message is logged and the loop goes on.
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal bool IsRunning
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        internal override void Attach(GameObject owner)
        {
            base.Attach(owner);
            FrameLoop.behaviours.Add(this);
            if (owner.activeInHierarchy)
            {
                ActiveChanged(true);
            }
        }

        internal override void ActiveChanged(bool nowActive)
        {
            if (nowActive && !awoken)
            {
                awoken = true;
                SendMessageToSelf("Awake");
            }
            base.ActiveChanged(nowActive);
        }

        internal override void EnabledChanged(bool nowEnabled)
        {
            SendMessageToSelf(nowEnabled ? "OnEnable" : "OnDisable");
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (IsRunning)
            {
                SendMessageToSelf("OnDisable");
            }
            if (awoken)
            {
                SendMessageToSelf("OnDestroy");
            }
            FrameLoop.behaviours.Remove(this);
            base.DestroyNow();
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Every live object of the type, active or not.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(System.Type type)
        {
            return Object.live.FindAll(o => type.IsInstanceOfType(o)).ToArray();
        }
    }
}

// Stand-in for the Unity engine (not Unity itself): colliders, animators, random numbers and the
// copying of objects. Nothing is simulated or drawn: a collider is only a place to tap, an
// animator only knows the state it was told to play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A shape that taps hit; the player example taps it through its object's OnClick.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Here a square of Size world units at its object's place.
        /// </summary>
        private const float Size = 100;

        public Bounds bounds
        {
            get { return SquareAt(transform); }
        }

        internal static Bounds SquareAt(Transform t)
        {
            return new Bounds(t.position, Vector3.Scale(new Vector3(Size, Size, 0), t.lossyScale));
        }
    }

    public class Collider2D : Component
    {
        public Bounds bounds
        {
            get { return Collider.SquareAt(transform); }
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public float normalizedTime;
    }

    /// <summary>
    /// Plays states by their hash, one per layer; it has as many layers as have been played.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly List<AnimatorStateInfo> layers = new List<AnimatorStateInfo>();

        public int layerCount
        {
            get { return layers.Count; }
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            while (layers.Count <= layer)
            {
                layers.Add(new AnimatorStateInfo());
            }
            layers[layer] = new AnimatorStateInfo { nameHash = stateNameHash, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return layers[layer];
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// In [min, max].
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// Copies objects as Unity's Instantiate does: the tree, each component with its public
    /// fields that Unity would keep (not [NonSerialized], not delegates), references to objects
    /// of the tree turned into references to their copies.
    /// </summary>
    internal static class Cloner
    {
        public static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            // Awake and OnEnable run once the fields are in, as in Unity.
            copy.SetActive(source.activeSelf);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var made = (Component)Activator.CreateInstance(c.GetType());
                    made.Attach(copy);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
            {
                ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
            }
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(copy, Remap(f.GetValue(source), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if ((object)o != null)
            {
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array made = (Array)array.Clone();
                for (int i = 0; i < made.Length; i++)
                {
                    made.SetValue(Remap(made.GetValue(i), map), i);
                }
                return made;
            }
            return value;
        }
    }
}

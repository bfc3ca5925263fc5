// Stand-in for the Unity engine (not Unity itself): pointer input, fed by the player example
// instead of a device, and animations that are only named clips with a length.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool mouseDown;
        private static Vector3 mousePos;
        private static Touch[] currentTouches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseDown;
        }

        public static int touchCount
        {
            get { return currentTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return currentTouches[index];
        }

        /// <summary>
        /// Not Unity's: the player example sets the left button and the pointer here.
        /// </summary>
        public static void FeedMouse(Vector3 position, bool leftButtonDown)
        {
            mousePos = position;
            mouseDown = leftButtonDown;
        }

        /// <summary>
        /// Not Unity's: the player example sets the fingers on the screen for this frame.
        /// </summary>
        public static void FeedTouches(params Touch[] frameTouches)
        {
            currentTouches = frameTouches;
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length;
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public sealed class AnimationState
    {
        public string name;
        public float length;
    }

    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// The state of the clip with that name, or null.
        /// </summary>
        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState s;
                return states.TryGetValue(clipName, out s) ? s : null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public WrapMode wrapMode;

        /// <summary>
        /// Not Unity's: the clip last played, or null.
        /// </summary>
        public string playing;

        /// <summary>
        /// Plays the clip; false if there is no clip of that name.
        /// </summary>
        public bool Play(string clipName)
        {
            if (this[clipName] == null)
            {
                return false;
            }
            playing = clipName;
            return true;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// How a screen comes or goes on the stack: shown when pushed or when the one above it is
    /// popped, hidden when popped or when another is pushed over it.
    /// </summary>
    public enum UIElemAnimation
    {
        ShowPushStack,
        ShowPopStack,
        HidePopStack,
        HidePushStack,
    }

    /// <summary>
    /// A screen of the navigator stack. It shows commands of the types it names; Command is
    /// what it shows now, kept while another screen is over it and shown again when that goes.
    /// </summary>
    public interface IUIElem
    {
        void Show(object command, UIStack stack, object lastResult);
        IEnumerator PlayAnimation(UIElemAnimation anim);
        ICollection<Type> GetCommandTypes();
        void Hide();
        object Command { get; }
    }

    /// <summary>
    /// A screen of the main menu's stack; it goes in and out with no animation, and hiding it
    /// puts it away.
    /// </summary>
    public abstract class UIElemScreen : MonoBehaviour, IUIElem
    {
        public abstract void Show(object command, UIStack stack, object lastResult);

        public virtual IEnumerator PlayAnimation(UIElemAnimation anim)
        {
            yield break;
        }

        public abstract ICollection<Type> GetCommandTypes();

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public abstract object Command { get; }
    }

    /// <summary>
    /// A screen that handles the back button itself.
    /// </summary>
    public interface IUIBackButton
    {
        void OnBackButtonClick();
        bool BackButtonVisible { get; }
        bool AllowTwiceClickBackButton { get; }
        string BackButtonText { get; }
    }

    /// <summary>
    /// A screen with an option button beside the back button.
    /// </summary>
    public interface IUIOptionButton
    {
        void OnOptionButtonClick();
        string OptionButtonText { get; }
        bool OptionButtonVisible { get; }
        bool OptionDropdownVisible { get; }
        string OptionButtonIcon { get; }
        int OptionButtonNum { get; }
        bool OptionButtonEnabled { get; }
        IList OptionDropdownList();
    }

    /// <summary>
    /// A screen whose content changes while it is up, so the bars around it look again.
    /// </summary>
    public interface IUIDynamicElem
    {
        void AddOnContentChange(Action action);
        void RemoveOnContentChange(Action action);
    }

    /// <summary>
    /// The navigator: a stack of screens, each with its command. Only the top screen is shown.
    /// </summary>
    public class UIStack
    {
        private class Entry
        {
            public IUIElem elem;
            public object command;
        }

        private readonly List<IUIElem> elems = new List<IUIElem>();
        private readonly List<Entry> stack = new List<Entry>();

        /// <summary>
        /// After each change of the top screen.
        /// </summary>
        public event Action OnChange;

        /// <summary>
        /// Adds a screen that the stack may show; it is hidden until then.
        /// </summary>
        public void Register(IUIElem elem)
        {
            elems.Add(elem);
            elem.Hide();
        }

        /// <summary>
        /// The screen that shows commands of the command's type, or null.
        /// </summary>
        public IUIElem Find(object command)
        {
            return command == null ? null : elems.FirstOrDefault(e => e.GetCommandTypes().Any(t => t.IsInstanceOfType(command)));
        }

        public GUICardPack GetGUICardPack()
        {
            return elems.OfType<GUICardPack>().FirstOrDefault();
        }

        public GUICardViewAndCultivate GetGUICardViewAndCultivate()
        {
            return elems.OfType<GUICardViewAndCultivate>().FirstOrDefault();
        }

        public GUIBattleTeam GetGUIBattleTeam()
        {
            return elems.OfType<GUIBattleTeam>().FirstOrDefault();
        }

        public IUIElem Top
        {
            get { return stack.Count > 0 ? stack[stack.Count - 1].elem : null; }
        }

        public int Count
        {
            get { return stack.Count; }
        }

        /// <summary>
        /// Shows the command's screen over the top one; a command equal to the top's is shown
        /// again in its place. False if no screen shows it.
        /// </summary>
        public bool Push(object command)
        {
            IUIElem elem = Find(command);
            if (elem == null)
            {
                LogMan.Error("UIStack: no screen shows {0}", command);
                return false;
            }
            if (Top == elem && Equals(elem.Command, command))
            {
                Enter(elem, command, null, UIElemAnimation.ShowPopStack);
                return true;
            }
            if (stack.Count > 0)
            {
                Leave(UIElemAnimation.HidePushStack);
            }
            stack.Add(new Entry { elem = elem });
            Enter(elem, command, null, UIElemAnimation.ShowPushStack);
            return true;
        }

        /// <summary>
        /// Takes the top screen away and shows the one below with its command and the result;
        /// false if there is none below.
        /// </summary>
        public bool Pop(object result)
        {
            if (stack.Count < 2)
            {
                return false;
            }
            Leave(UIElemAnimation.HidePopStack);
            stack.RemoveAt(stack.Count - 1);
            Entry below = stack[stack.Count - 1];
            Enter(below.elem, below.command, result, UIElemAnimation.ShowPopStack);
            return true;
        }

        public void Clear()
        {
            if (stack.Count > 0)
            {
                Leave(UIElemAnimation.HidePopStack);
            }
            stack.Clear();
        }

        private void Leave(UIElemAnimation anim)
        {
            Entry top = stack[stack.Count - 1];
            top.command = top.elem.Command;
            Co.Start(top.elem.PlayAnimation(anim));
            top.elem.Hide();
            Bean<SceneTutorial>.Instance.OnScreenLeft();
        }

        private void Enter(IUIElem elem, object command, object lastResult, UIElemAnimation anim)
        {
            elem.Show(command, this, lastResult);
            Co.Start(elem.PlayAnimation(anim));
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }

    /// <summary>
    /// The cameras' input: taps on the scene's colliders are ignored while any lock is held, but
    /// those on the object under a tutorial mask's hole.
    /// </summary>
    public class UiMan : Bean<UiMan>
    {
        public const int LayerScene = 8;
        public const int LayerNGUI = 9;

        public enum LockReason
        {
            PanelAnimation,
            TutorialMask,
        }

        private readonly List<LockReason> locks = new List<LockReason>();
        // What a tutorial mask's hole lets through, or null.
        public GameObject hole;

        /// <summary>
        /// Each lock holds until an unlock of its own reason.
        /// </summary>
        public void LockCameras(LockReason reason)
        {
            locks.Add(reason);
        }

        public void UnlockCameras(LockReason reason)
        {
            locks.Remove(reason);
        }

        public bool IsCamerasLocked
        {
            get { return locks.Count > 0; }
        }
    }

    public static class AnimationConst
    {
        public const float MAP_ICON_MLUTI_ANIM_DELAY = 0.1f;
    }

    public static class UIUtils
    {
        // Where the other camera sees the box on the screen; a missing camera leaves it.
        public static Bounds TransformBounds(this Bounds bounds, Camera from, Camera to)
        {
            if (from == null || to == null)
            {
                return bounds;
            }
            Vector3 min = to.ScreenToWorldPoint(from.WorldToScreenPoint(bounds.min));
            Vector3 max = to.ScreenToWorldPoint(from.WorldToScreenPoint(bounds.max));
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    /// <summary>
    /// Marks a field whose object must carry a component of the type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HasComponentAttribute : Attribute
    {
        public readonly Type type;

        public HasComponentAttribute(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// What GetComponentEx does when the component is missing.
    /// </summary>
    public enum ErrorBehaviour
    {
        Throw,
        LogError,
    }

    public static class UIExtensions
    {
        /// <summary>
        /// Null objects are left alone.
        /// </summary>
        public static void SetActiveEx(this GameObject go, bool active)
        {
            if (go != null && go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }

        public static void SetActiveEx(this Component c, bool active)
        {
            if (c != null)
            {
                c.gameObject.SetActiveEx(active);
            }
        }

        /// <summary>
        /// The object's component of the type; a missing one throws, or is logged and null.
        /// </summary>
        public static T GetComponentEx<T>(this GameObject go, ErrorBehaviour onMissing = ErrorBehaviour.Throw) where T : class
        {
            T c = go != null ? go.GetComponent<T>() : null;
            if (c == null)
            {
                string message = string.Format("{0} has no {1}", go != null ? go.name : "null", typeof(T).Name);
                if (onMissing == ErrorBehaviour.Throw)
                {
                    throw new InvalidOperationException(message);
                }
                LogMan.Error(message);
            }
            return c;
        }

        /// <summary>
        /// Takes the children away at once; they are destroyed at the end of the frame.
        /// </summary>
        public static void ClearAllChild(this GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                child.SetActive(false);
                child.transform.SetParent(null);
                UnityEngine.Object.Destroy(child);
            }
        }

        public static void SetParent(this GameObject go, Transform parent, bool worldPositionStays)
        {
            Vector3 position = go.transform.position;
            go.transform.SetParent(parent);
            if (worldPositionStays)
            {
                go.transform.position = position;
            }
        }

        /// <summary>
        /// A tap on the collider runs the action, unless the cameras are locked.
        /// </summary>
        public static void OnClick(this Collider collider, Action action)
        {
            collider.gameObject.OnClick(action);
        }

        /// <summary>
        /// A tap on the object runs the action, unless the cameras are locked (a tutorial's mask
        /// is over it) and it is not under the mask's hole.
        /// </summary>
        public static void OnClick(this GameObject target, Action action)
        {
            UIEventListener.Get(target).onClick = go =>
            {
                if (!Bean<UiMan>.Instance.IsCamerasLocked || target == Bean<UiMan>.Instance.hole)
                {
                    action();
                }
            };
        }

        public static void SetTextEx(this UILabel label, string text)
        {
            if (label != null)
            {
                label.text = text ?? "";
            }
        }

        /// <summary>
        /// Takes "atlas/sprite".
        /// </summary>
        public static void SetAtlasAndSprite(this UISprite sprite, string atlasAndSprite)
        {
            int slash = (atlasAndSprite ?? "").IndexOf('/');
            sprite.atlasName = slash < 0 ? null : atlasAndSprite.Substring(0, slash);
            sprite.spriteName = slash < 0 ? atlasAndSprite : atlasAndSprite.Substring(slash + 1);
        }

        public static void SetSpriteNameEx(this UISprite sprite, string spriteName)
        {
            sprite.spriteName = spriteName;
        }

        public static void SetDarkenEx(this UIWidget widget, bool darken)
        {
            widget.color = darken ? Color.gray : Color.white;
        }
    }
}

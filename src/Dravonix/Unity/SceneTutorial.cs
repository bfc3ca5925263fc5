using System.Collections;
using System.Collections.Generic;
using Dravonix.UI;
using UnityEngine;

namespace Dravonix.Unity
{
    public enum TutorialPoint
    {
        InventoryReady,
        UpgradeUIReady,
        CloseCardView,
    }

    public class TutorialSwipe
    {
        public Vector2 start;
        public Vector2 end;
    }

    // A page a step, from the locale: "tutorial.basic_remove.1" for TUTORIAL_TYPE_BASIC_REMOVE.
    public class GUITutorialDocument : MonoBehaviour
    {
        public TutorialType type;

        private string Key(int step)
        {
            return "tutorial." + type.ToString().Substring("TUTORIAL_TYPE_".Length).ToLowerInvariant() + "." + step;
        }

        public bool HasStep(int step)
        {
            return Locale.L(Key(step)) != Key(step);
        }

        public void GoToStep(int step)
        {
            GetComponent<UILabel>().text = Locale.L(Key(step));
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The tutorial overlay: the mask with a hole over what a step shows, the arrow and hand, the
    /// document, a conversation, and TutorialNext, which a step waits for. While the mask takes
    /// the taps or a conversation plays, the cameras (the board, the map) are locked.
    /// </summary>
    public class SceneTutorial : UIScene
    {
        private UILabel mask;
        private UILabel arrow;
        private GameObject hand;
        private GUITutorialDocument document;
        private GameObject conversation;
        private UILabel speaker;
        private UILabel sentence;
        private GameObject next;
        private SwipeReader swipe;
        private WaitResult clicked;
        private bool inputLocked;
        private readonly Dictionary<TutorialPoint, WaitResult<TutorialPoint>> checkpoints = new Dictionary<TutorialPoint, WaitResult<TutorialPoint>>();

        // Counts the Begins: a tutorial tells by it whether a newer one has put the overlay up.
        public int Session { get; private set; }

        protected override void Build()
        {
            mask = UiWidgets.Label(root, "Mask", "");
            arrow = UiWidgets.Label(root, "Arrow", "");
            hand = UiWidgets.Label(root, "Hand", Locale.L("tutorial.hand")).gameObject;
            document = UiWidgets.Label(root, "Document", "").gameObject.AddComponent<GUITutorialDocument>();
            conversation = UiWidgets.Add(root, "Conversation");
            speaker = UiWidgets.Label(conversation, "Speaker", "");
            sentence = UiWidgets.Label(conversation, "Sentence", "");
            // On the mask, so its taps are not locked out.
            next = UiWidgets.Label(root, "TutorialNext", "").gameObject;
            UIEventListener.Get(next).onClick = go => { if (clicked != null) clicked.SetFinish(); };
            swipe = root.AddComponent<SwipeReader>();
            End();
        }

        public override void DestroyScene()
        {
            LockInput(false);
            base.DestroyScene();
        }

        public void Begin()
        {
            Session++;
            End();
            root.SetActive(true);
        }

        public void End()
        {
            if (!IsLoaded)
            {
                return;
            }
            HideMask();
            HideArrow();
            HideDocument();
            conversation.SetActive(false);
            next.SetActive(false);
            clicked = null;
            swipe.wait = null;
            root.SetActive(false);
        }

        /// <summary>
        /// The screen under the overlay goes: an unforced tutorial's page, which left the taps to
        /// the player, goes with it, and the tutorial ends.
        /// </summary>
        public void OnScreenLeft()
        {
            if (clicked != null && !Bean<TutorialMan>.Instance.IsTutorialStopEscape())
            {
                Co.Start(Bean<TutorialMan>.Instance.BreakCurrentTutorial());
                End();
            }
        }

        public GUITutorialDocument ShowDocument(TutorialType type)
        {
            document.type = type;
            document.GoToStep(1);
            return document;
        }

        public void HideDocument()
        {
            document.Hide();
        }

        public void ShowMaskHoled(Bounds hole)
        {
            mask.text = Locale.L("tutorial.mask", Describe(hole));
            mask.gameObject.SetActive(true);
            LockInput(true);
        }

        // The mask stays, but lets the taps through.
        public void SetMaskColliderDisabled()
        {
            LockInput(false);
        }

        // The mask stays and takes the taps, but those on the target under its hole.
        public void SetMaskHoleTarget(GameObject target)
        {
            Bean<UiMan>.Instance.hole = target;
        }

        public void HideMask()
        {
            Bean<UiMan>.Instance.hole = null;
            mask.gameObject.SetActive(false);
            LockInput(false);
        }

        public void ShowArrowAt(Bounds target)
        {
            arrow.text = Locale.L("tutorial.arrow", Describe(target));
            arrow.gameObject.SetActive(true);
        }

        public void HideArrow()
        {
            arrow.gameObject.SetActive(false);
            hand.SetActive(false);
        }

        public void ShowMaskHoledAndArrowWithHandAt(Bounds target)
        {
            ShowMaskHoled(target);
            ShowArrowAt(target);
            hand.SetActive(true);
        }

        // From the lower left to the upper right corner, in the screen points that taps have.
        private static string Describe(Bounds b)
        {
            Camera ui = NGUITools.FindCameraForLayer(UiMan.LayerNGUI);
            Vector3 min = ui != null ? ui.WorldToScreenPoint(b.min) : b.min, max = ui != null ? ui.WorldToScreenPoint(b.max) : b.max;
            return string.Format("({0:F0}, {1:F0})-({2:F0}, {3:F0})", min.x, min.y, max.x, max.y);
        }

        // TutorialNext stands for a tap on the highlight.
        public IEnumerator WaitClickHighlight()
        {
            return WaitNext("tutorial.tap");
        }

        public IEnumerator WaitClick()
        {
            return WaitNext("tutorial.next");
        }

        private IEnumerator WaitNext(string textKey)
        {
            WaitResult wait = clicked = new WaitResult();
            next.GetComponent<UILabel>().text = Locale.L(textKey);
            next.SetActive(true);
            yield return wait.Wait();
            if (clicked == wait)
            {
                clicked = null;
                next.SetActive(false);
            }
        }

        // The next swipe of at least the distance.
        public WaitResult<TutorialSwipe> WaitSwipeHighlight(int minDistance)
        {
            swipe.minDistance = minDistance;
            return swipe.wait = new WaitResult<TutorialSwipe>();
        }

        /// <summary>
        /// Over when a screen next reaches the point (OnAnimationCheckpoint).
        /// </summary>
        public WaitResult<TutorialPoint> WaitForAnimationCheckpoint(TutorialPoint point)
        {
            return checkpoints[point] = new WaitResult<TutorialPoint>();
        }

        public void OnAnimationCheckpoint(TutorialPoint point)
        {
            WaitResult<TutorialPoint> wait;
            if (checkpoints.TryGetValue(point, out wait))
            {
                checkpoints.Remove(point);
                wait.SetFinish(point);
            }
        }

        public IEnumerator WaitOrTimeOut(IEnumerator wait, float seconds)
        {
            float until = Time.time + seconds;
            while (Time.time < until && wait.MoveNext())
            {
                yield return wait.Current;
            }
        }

        // The sentences one by one, each until TutorialNext.
        public IEnumerator PlayWholeConversation(int id)
        {
            ConfFightConversation conf = Config.Get<ConfFightConversation>(id);
            if (conf == null)
            {
                yield break;
            }
            bool masked = inputLocked;
            LockInput(true);
            foreach (int sentenceId in conf.sentences)
            {
                ConfFightConversationSentence s = Config.Get<ConfFightConversationSentence>(sentenceId);
                if (s != null)
                {
                    speaker.text = Locale.L("tutorial.speaker." + s.position, Locale.L(s.speaker));
                    sentence.text = Locale.L(s.text);
                    conversation.SetActive(true);
                    yield return WaitClick();
                }
            }
            conversation.SetActive(false);
            LockInput(masked);
        }

        private void LockInput(bool locked)
        {
            if (locked == inputLocked)
            {
                return;
            }
            inputLocked = locked;
            if (locked)
            {
                Bean<UiMan>.Instance.LockCameras(UiMan.LockReason.TutorialMask);
            }
            else
            {
                Bean<UiMan>.Instance.UnlockCameras(UiMan.LockReason.TutorialMask);
            }
        }

        private class SwipeReader : MonoBehaviour
        {
            public WaitResult<TutorialSwipe> wait;
            public float minDistance;
            private readonly IInputDevice device = GUIBoardInputMan.NewInputDevice();
            private bool pressed;
            private Vector2 start;
            private Vector2 last;

            void Update()
            {
                device.Update();
                bool now = device.IsPressed();
                if (now)
                {
                    last = device.InputPos();
                    start = pressed ? start : last;
                }
                else if (pressed && wait != null)
                {
                    Vector2 d = last - start;
                    if (d.x * d.x + d.y * d.y >= minDistance * minDistance)
                    {
                        WaitResult<TutorialSwipe> done = wait;
                        wait = null;
                        done.SetFinish(new TutorialSwipe { start = start, end = last });
                    }
                }
                pressed = now;
            }
        }
    }

    public static class MainMenuTutorial
    {
        // Until the region map on top, if any, has shown the fight's news.
        public static IEnumerator WaitRegionMapAnimation(GUIMainMenu ui)
        {
            GUIRegionMap map = ui.uiContent.Top as GUIRegionMap;
            while (map != null && map.IsPlayingNews)
            {
                yield return null;
            }
        }
    }
}

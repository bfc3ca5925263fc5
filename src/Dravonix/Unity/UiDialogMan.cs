using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// Why the screen waits: shown on the wait indicator while held.
    /// </summary>
    public class IUIStaticMessageItem
    {
        public enum Reason
        {
            GameState,
            Commit,
            ForcedTutorial,
            Update,
        }

        public readonly Reason reason;

        public IUIStaticMessageItem(Reason reason)
        {
            this.reason = reason;
        }

        public virtual string Text
        {
            get { return Locale.L("ui.loading." + reason); }
        }
    }

    /// <summary>
    /// Holds the wait indicator up while in use: using (new UILoadingLock(item)) { ... }.
    /// </summary>
    public class UILoadingLock : IDisposable
    {
        private readonly IUIStaticMessageItem item;

        public UILoadingLock(IUIStaticMessageItem item, bool immediately = false)
        {
            this.item = item;
            Bean<UiDialogMan>.Instance.BeginLoading(item, immediately);
        }

        public void Dispose()
        {
            Bean<UiDialogMan>.Instance.EndLoading(item);
        }
    }

    /// <summary>
    /// Holds the screen while a commit to the server runs.
    /// </summary>
    public class UICommitingLock : UILoadingLock
    {
        public UICommitingLock() : base(new IUIStaticMessageItem(IUIStaticMessageItem.Reason.Commit), true)
        {
        }
    }

    /// <summary>
    /// Message boxes, questions, choices and the wait indicator, each an object of its own on top
    /// of the screens.
    /// </summary>
    public class UiDialogMan : Bean<UiDialogMan>
    {
        private readonly List<IUIStaticMessageItem> loading = new List<IUIStaticMessageItem>();
        private GameObject loadingBox;

        private static GameObject Box(string name, string text)
        {
            var box = new GameObject(name);
            UiWidgets.Label(box, "Text", text);
            return box;
        }

        // A dialog is over every mask: its buttons take taps while the cameras are locked.
        private static void Button(GameObject box, string name, string text, Action onClick)
        {
            UIEventListener.Get(UiWidgets.Label(box, name, text).gameObject).onClick = go => onClick();
        }

        /// <summary>
        /// A message with an Ok button; finished when it is clicked, and closed when finished.
        /// </summary>
        public WaitResult ShowMessage(string text)
        {
            var wait = new WaitResult();
            GameObject box = Box("MessageBox", text);
            Button(box, "Ok", Locale.L("ui.ok"), () => wait.SetFinish());
            return wait.OnFinish(() => UnityEngine.Object.Destroy(box));
        }

        public WaitResult<bool> ShowDialogYesNo(string text)
        {
            var wait = new WaitResult<bool>();
            GameObject box = Box("Dialog", text);
            Button(box, "Yes", Locale.L("ui.yes"), () => { UnityEngine.Object.Destroy(box); wait.SetFinish(true); });
            Button(box, "No", Locale.L("ui.no"), () => { UnityEngine.Object.Destroy(box); wait.SetFinish(false); });
            return wait;
        }

        /// <summary>
        /// One button a choice, named Item0, Item1...; the result is the index clicked.
        /// </summary>
        public WaitResult<int> ShowDialogCombo(string title, string[] items)
        {
            var wait = new WaitResult<int>();
            GameObject box = Box("Combo", title);
            for (int i = 0; i < items.Length; i++)
            {
                int index = i;
                Button(box, "Item" + i, items[i], () => { UnityEngine.Object.Destroy(box); wait.SetFinish(index); });
            }
            return wait;
        }

        public void BeginLoading(IUIStaticMessageItem item, bool immediately)
        {
            loading.Add(item);
            RefreshLoading();
        }

        /// <summary>
        /// Ends one hold of the item; the indicator goes when nothing holds it.
        /// </summary>
        public void EndLoading(IUIStaticMessageItem item)
        {
            loading.Remove(item);
            RefreshLoading();
        }

        private void RefreshLoading()
        {
            if (loading.Count == 0)
            {
                if (loadingBox != null)
                {
                    UnityEngine.Object.Destroy(loadingBox);
                    loadingBox = null;
                }
                return;
            }
            if (loadingBox == null)
            {
                loadingBox = Box("Loading", "");
            }
            loadingBox.transform.Find("Text").GetComponent<UILabel>().text = loading[loading.Count - 1].Text;
        }
    }
}

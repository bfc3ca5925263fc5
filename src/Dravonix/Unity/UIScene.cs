using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// A screen: a root object named after the screen, and below it the objects that its code
    /// uses. Loading makes them; destroying the screen takes them away.
    /// </summary>
    public abstract class UIScene
    {
        protected GameObject root;

        public bool IsLoaded
        {
            get { return root != null; }
        }

        /// <summary>
        /// Makes the screen's objects under root.
        /// </summary>
        protected abstract void Build();

        public IEnumerator LoadScene()
        {
            if (root == null)
            {
                root = new GameObject(GetType().Name);
                Build();
            }
            yield break;
        }

        public virtual void DestroyScene()
        {
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
                root = null;
            }
        }
    }

    /// <summary>
    /// Makes the widgets of a screen: an object with a label is text on the screen, one with a
    /// click listener is a button, one with an input a text field.
    /// </summary>
    public static class UiWidgets
    {
        public static GameObject Add(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        public static UILabel Label(GameObject parent, string name, string text)
        {
            UILabel label = Add(parent, name).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A tap on it runs the action, unless the cameras are locked (a tutorial's mask is over
        /// it).
        /// </summary>
        public static GameObject Button(GameObject parent, string name, string text, Action onClick)
        {
            GameObject button = Label(parent, name, text).gameObject;
            button.OnClick(onClick);
            return button;
        }

        public static UIInput Input(GameObject parent, string name, string value)
        {
            UIInput input = Add(parent, name).AddComponent<UIInput>();
            input.value = value;
            return input;
        }
    }

    /// <summary>
    /// Which screens are up: one main screen at a time, beside overlays that stay loaded until a
    /// release.
    /// </summary>
    public class UISceneMan : Bean<UISceneMan>
    {
        private readonly List<UIScene> loaded = new List<UIScene>();
        private UIScene main;

        /// <summary>
        /// Takes every screen away, then runs the tasks.
        /// </summary>
        public void ReleaseAndRun(IEnumerator tasks)
        {
            foreach (UIScene scene in loaded)
            {
                scene.DestroyScene();
            }
            loaded.Clear();
            main = null;
            Co.Start(tasks);
        }

        public IEnumerator LoadIfNeed(UIScene scene)
        {
            if (!loaded.Contains(scene))
            {
                loaded.Add(scene);
            }
            return scene.LoadScene();
        }

        /// <summary>
        /// Puts the screen up in place of the main one, unless it is up already, then runs the
        /// tasks.
        /// </summary>
        public void SwitchMainScene(UIScene scene, IEnumerator tasks)
        {
            Co.Start(Switch(scene, tasks, false));
        }

        /// <summary>
        /// As SwitchMainScene, but makes the screen anew even if it is up.
        /// </summary>
        public void ForceSwitchMainScene(UIScene scene, IEnumerator tasks)
        {
            Co.Start(Switch(scene, tasks, true));
        }

        private IEnumerator Switch(UIScene scene, IEnumerator tasks, bool force)
        {
            if (main != scene || force || !scene.IsLoaded)
            {
                if (main != null)
                {
                    main.DestroyScene();
                    loaded.Remove(main);
                    // A tutorial teaches on the screen that goes, so it goes too.
                    Co.Start(Bean<TutorialMan>.Instance.BreakCurrentTutorial());
                    Bean<SceneTutorial>.Instance.End();
                }
                main = scene;
                yield return LoadIfNeed(scene);
            }
            yield return Bean<SceneFade>.Instance.FadeOut();
            if (tasks != null)
            {
                yield return tasks;
            }
        }
    }

    /// <summary>
    /// A cover over the whole screen, faded in before a change of screens and out after it.
    /// </summary>
    public class SceneFade : UIScene
    {
        private const float FadeTime = 0.3f;
        private GameObject cover;

        public static SceneFade Instance
        {
            get { return Bean<SceneFade>.Instance; }
        }

        protected override void Build()
        {
            cover = UiWidgets.Add(root, "Cover");
            cover.SetActive(false);
        }

        public IEnumerator FadeIn()
        {
            yield return LoadScene();
            cover.SetActive(true);
            yield return new WaitForSeconds(FadeTime);
        }

        public IEnumerator FadeOut()
        {
            yield return LoadScene();
            if (cover.activeInHierarchy)
            {
                yield return new WaitForSeconds(FadeTime);
                cover.SetActive(false);
            }
        }
    }
}

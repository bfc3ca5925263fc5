using System;
using System.Collections;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The title screen: the game's name, the resource version, and the button that logs in.
    /// </summary>
    public class SceneEnter : UIScene
    {
        private UILabel title;
        private UILabel version;
        private GameObject login;
        private Action onLogin;

        protected override void Build()
        {
            // The texts come once the boot has read them.
            title = UiWidgets.Label(root, "Title", "");
            version = UiWidgets.Label(root, "Version", "");
            login = UiWidgets.Button(root, "Login", "", () => onLogin());
            login.SetActive(false);
            UpdateResVersion();
        }

        public void UpdateResVersion()
        {
            if (IsLoaded)
            {
                version.text = Locale.L("enter.version", Bean<ResourceMan>.Instance.resVersion);
            }
        }

        /// <summary>
        /// Shows the login button; a click runs the action.
        /// </summary>
        public void SetClickToLogin(Action action)
        {
            onLogin = action;
            title.text = Locale.L("enter.title");
            login.GetComponent<UILabel>().text = Locale.L("enter.login");
            login.SetActive(true);
            UpdateResVersion();
        }

        /// <summary>
        /// The login is done: the title screen goes.
        /// </summary>
        public void Finish()
        {
            login.SetActive(false);
            DestroyScene();
        }
    }

    /// <summary>
    /// The small overlay that stays over the game's screens.
    /// </summary>
    public class SceneMiniUI : UIScene
    {
        protected override void Build()
        {
        }

        /// <summary>
        /// The next main screen is about to show: the overlay gets ready over it meanwhile.
        /// </summary>
        public void OnMainSceneReadyToShow()
        {
            Co.Start(Bean<UISceneMan>.Instance.LoadIfNeed(this));
        }
    }
}

namespace Dravonix.Unity
{
    /// <summary>
    /// The main menu state, the hub of the game; its first parameter, if any, is the command that
    /// says what the menu opens on.
    /// </summary>
    public class GameMainMenu : GameState
    {
        /// <summary>
        /// The menu opens after a login.
        /// </summary>
        public class CmdFromLogin
        {
        }

        /// <summary>
        /// The main menu comes up in place of the screen before it and shows what the command
        /// says: the world map, a region, an unlocked region, an activity's dungeons...
        /// </summary>
        protected override void OnEnterState(object[] parameters)
        {
            LogMan.Log("Main menu opens on {0}", parameters.Length > 0 ? parameters[0] : "the map");
            SceneMainMenu menu = Bean<SceneMainMenu>.Instance;
            Bean<UISceneMan>.Instance.SwitchMainScene(menu, menu.Open(parameters.Length > 0 ? parameters[0] : null));
        }
    }
}

/*
 * Runs role creation in the role-creation scene: it loops collecting name, team index and code
 * from the scene and committing them until the server accepts, then does a forced login and opens
 * the main menu.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Dravonix.Unity
{
    public class GameCreateRole : GameState
    {
        protected override void OnEnterState(object[] parameters)
        {
            Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneCreateRole>.Instance, CreateRole());
        }

        IEnumerator CreateRole()
        {
            string roleName = null;
            int teamindex = 0;
            string code = string.Empty;

            MusicPlayer.Instance.PlayMusic(Config.music.login, true);
            while (true)
            {
                yield return Bean<SceneCreateRole>.Instance.CreateRole(
                delegate(string o) { roleName = o; },
                delegate(int o) { teamindex = o; },
                delegate(string o) { code = o; });

                WaitResult<CommitResult> wait = Bean<UserMan>.Instance.CommitCreateRole(roleName, teamindex, code);
                yield return wait.Wait();
                // A rejected create sends the player back to the form; only an accepted commit
                // leaves the loop.
                if (wait.Result.type == CommitResult.Type.Accpet)
                {
                    break;
                }
            }
            yield return Bean<UserMan>.Instance.CommitForceLoginAndSyncRole().Wait();
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, new GUIMapCmdAfterCreateRole());
        }
    }
}

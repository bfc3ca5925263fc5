/*
 * Boots the whole game from a GameStart object against a private copy of the streaming assets. It
 * copies boot, config and locale into a temp folder and starts a GameServer there on a port picked
 * by the system. It writes that port into serverconst.xml and points the game at the copy through
 * the STREAMING_ASSETS variable. The run goes through login, the opening tutorial fight and role
 * creation, first refusing a role without a name. The finally block stops the tutorial, the
 * objects, the connection and the server, and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs frames in real time until the condition holds.
        /// </summary>
        static void Until(Func<bool> condition)
        {
            // Runs only FrameLoop frames, without Co.Update, for up to 1000 frames of 0.05 s with
            // a 5 ms sleep each. If the condition still fails afterwards, the assertion below
            // fails the test.
            for (int i = 0; i < 1000 && !condition(); i++)
            {
                FrameLoop.Tick(0.05f);
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(condition());
        }

        static void Click(string name)
        {
            Until(() => GameObject.Find(name) != null);
            GameObject.Find(name).SendMessage("OnClick");
        }

        /// <summary>
        /// Keeps each file's path relative to the source. File.Copy does not overwrite, so the
        /// target must not already hold these files, and here it is always a new folder.
        /// </summary>
        static void CopyTree(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        [Fact]
        public void StartObjectBootsLogsInAndANewAccountCreatesItsRole()
        {
            string data = Path.Combine(Path.GetTempPath(), "dravonix-boot-" + Guid.NewGuid().ToString("N"));
            foreach (string part in new[] { "boot", "config", "locale" })
            {
                CopyTree(Path.Combine(Application.streamingAssetsPath, part), Path.Combine(data, part));
            }
            var server = new global::GameServer(data);
            // Port 0 lets the system choose a free port, which is read back from server.Port
            // below.
            server.Start("127.0.0.1", 0);
            string servers = Path.Combine(data, "config", "serverconst.xml");
            // Replaces every port="digits" attribute in serverconst.xml with the server's actual
            // port.
            File.WriteAllText(servers, Regex.Replace(File.ReadAllText(servers), "port=\"\\d+\"", "port=\"" + server.Port + "\""));
            string boot = Path.Combine(data, "boot", "config", "boot.xml");
            File.WriteAllText(boot, File.ReadAllText(boot).Replace("instant_log=\"true\"", "instant_log=\"false\""));
            // Set before GameStart is added, so the boot reads the temp copy.
            Environment.SetEnvironmentVariable("STREAMING_ASSETS", data);
            var entered = new List<string>();
            Action<LogLine> listen = l => entered.Add(l.msg);
            LogMan.EventReceiveLog += listen;
            var start = new GameObject("GameStart");
            try
            {
                start.AddComponent<GameStart>();
                // A single frame is enough to reach the BootUp state, as the assertion on the
                // captured log shows.
                FrameLoop.Tick(0.05f);
                Assert.Contains("GameMan: enter state BootUp", entered);
                Click("Login");
                Click("Skip");
                // The first fight, won at once, leads to the role's creation.
                Until(() => Bean<FightServer>.Instance.IsInNormalFight() && GameObject.Find("SceneFight/Dungeon") != null);
                DataLocalFight fight = Bean<GameData>.Instance.localfight;
                Assert.Equal(Config.dungeonconst.dungeon_where_everything_begins, fight.dungeon.dungeonId);
                Assert.Equal(new[] { 1, 2 }, fight.team.cards.Select(c => c.id));
                Assert.Null(GameObject.Find("SceneFight/GiveUp"));
                Bean<SceneFight>.Instance.GetGui().TutorialKillMonsters();
                Until(() => Bean<GameMan>.Instance.GetState<GameCreateRole>() != null);
                Assert.Null(Bean<GameData>.Instance.localfight.dungeon);
                // The first Create is sent with no name entered. After a second of frames the game
                // must still be in GameCreateRole with no role.
                Click("Create");
                var refused = DateTime.Now.AddSeconds(1);
                Until(() => DateTime.Now > refused);
                Assert.NotNull(Bean<GameMan>.Instance.GetState<GameCreateRole>());
                Assert.False(Bean<UserMan>.Instance.HasRole());
                GameObject.Find("Name").GetComponent<UIInput>().value = "Mira";
                Click("Create");
                Until(() => Bean<GameMan>.Instance.GetState<GameMainMenu>() != null);
                Assert.True(Bean<UserMan>.Instance.HasRole());
                Assert.Equal("Mira", Bean<GameData>.Instance.net.role.rolename);
                // Creating the role writes save/game_.dat inside the temp data folder.
                Assert.True(File.Exists(Path.Combine(data, "save", "game_.dat")));
            }
            finally
            {
                LogMan.EventReceiveLog -= listen;
                // The new role's first tutorial goes, with its mask.
                Co.Start(Bean<TutorialMan>.Instance.BreakCurrentTutorial());
                Co.Update();
                Co.Update();
                UnityEngine.Object.Destroy(start);
                FrameLoop.Tick(0.05f);
                // Cleared so later tests read the default streaming assets again.
                Environment.SetEnvironmentVariable("STREAMING_ASSETS", null);
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
                // Deleted only after the server has stopped, recursively.
                Directory.Delete(data, true);
            }
        }
    }
}

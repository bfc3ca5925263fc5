using System;
using System.IO;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// Runs frames until the commit ends, as the game's start object would.
        /// </summary>
        internal static CommitResult Run(WaitResult<CommitResult> wait)
        {
            for (int i = 0; i < 2000 && !wait.IsFinished; i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(wait.IsFinished);
            return wait.Result;
        }

        internal static void UseTempSave()
        {
            // A message or a camera lock that an earlier test left would take the next one's clicks.
            for (GameObject box; (box = GameObject.Find("MessageBox")) != null; box.SetActive(false)) { }
            while (Bean<UiMan>.Instance.IsCamerasLocked)
            {
                Bean<UiMan>.Instance.UnlockCameras(UiMan.LockReason.PanelAnimation);
                Bean<UiMan>.Instance.UnlockCameras(UiMan.LockReason.TutorialMask);
            }
            ConfigAndSaveTests.LoadShippedData();
            // Without the shipped tutorials, whose masks would hold the clicks of other jobs.
            Config.tutorials.Clear();
            AppConfig.path_context.external_folder = Path.Combine(Path.GetTempPath(), "dravonix-" + Guid.NewGuid().ToString("N"));
            Bean<UserMan>.Instance.BuildAndLoadNewSave();
        }

        /// <summary>
        /// A stand-in server on a free port, and the client set up to reach it as the boot does.
        /// </summary>
        internal static global::GameServer Connect(string identity)
        {
            var server = new global::GameServer(Application.streamingAssetsPath);
            server.Start("127.0.0.1", 0);
            UseTempSave();
            var conf = new ConfServer { name = "test", host = "127.0.0.1", port = server.Port };
            Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(conf, identity, 0, "linux", "", "", "", "", Bean<UserMan>.Instance.OnConnectServer));
            return server;
        }

        [Fact]
        public void WithoutAServerTasksAnswerFromTheSave()
        {
            UseTempSave();
            Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(null, "device", 0, "", "", "", "", "", null));
            var role = Bean<GameData>.Instance.net.role;
            role.level = 1;
            role.cash = 12;
            TaskBuySp.Result bought = null;
            var accepted = Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuySp.Result>(new TaskBuySp(10), r => bought = r, null));
            Assert.True(accepted.IsAccpeted);
            Assert.Equal(30, bought.sp);
            role.cash = 5;
            CommitResult rejected = null;
            Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuySp.Result>(new TaskBuySp(10), null, (c, r) => rejected = c));
            Assert.Equal(CommitResult.Type.Reject, rejected.type);
            Assert.Equal(1, rejected.retcode);
        }
    }
}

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
        public void NewAccountLogsInCreatesItsRoleAndLogsInWithIt()
        {
            var server = Connect("device-a");
            var user = Bean<UserMan>.Instance;
            var data = Bean<GameData>.Instance;
            try
            {
                Assert.True(Run(Bean<TimeMan>.Instance.CommitSyncTime()).IsAccpeted);
                Assert.True(Run(user.CommitLoginAndSyncRole(0, 0)).IsAccpeted);
                Assert.False(user.HasRole());
                Assert.Equal(20001, Run(user.CommitCreateRole(" ", 0, "")).retcode);
                Assert.True(Run(user.CommitCreateRole("Ann", 1, "")).IsAccpeted);
                Assert.True(Run(user.CommitForceLoginAndSyncRole()).IsAccpeted);
                Assert.True(user.HasRole());
                Assert.Equal("Ann", data.net.role.rolename);
                Assert.Equal(new[] { 4, 5 }, data.net.card.Cards.Select(c => c.id).OrderBy(i => i));
                Assert.Equal(1, user.GetServerZone());
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void RepliesReachTheirHandlersAndRefusalsReject()
        {
            var server = Connect("device-b");
            var user = Bean<UserMan>.Instance;
            try
            {
                Run(user.CommitLoginAndSyncRole(0, 0));
                Run(user.CommitCreateRole("Bo", 0, ""));
                Run(user.CommitForceLoginAndSyncRole());
                var role = Bean<GameData>.Instance.net.role;
                TaskBuyMoney.Result money = null;
                Assert.True(Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuyMoney.Result>(new TaskBuyMoney(10), r => money = r, null)).IsAccpeted);
                Assert.Equal(2000, money.money);
                var billing = new TaskBilling("", 0, 1011, "1_1", 7, 600, 1, "");
                CommitResult unpaid = Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBilling.Result>(billing, null, null));
                Assert.Equal(CommitResult.Type.Reject, unpaid.type);
                Assert.True(billing.NonePayRecordFound);
                CommitResult left = Run(Bean<DungeonMan>.Instance.CommitLeaveDungeon(1));
                Assert.Equal(3, left.retcode);
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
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

/*
 * Checks the world map's activity flags and area unlock, the way login brings back dungeons, team
 * and tutorials, and the ranking list against a local game server. The internal helpers poll the
 * frame loop up to 3000 rounds, and Text returns null for a missing object so it can sit inside a
 * Frames condition. OnServer connects under "map" and always disconnects and stops the server
 * afterwards. NewRole creates and syncs a role and, when given stars, starts and finishes dungeon
 * 1 as a win through DungeonMan. One test runs offline on a temporary save and restores the Config
 * activity end times it changes.
 */
using System;
using System.Linq;
using System.Reflection;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;
using S = Dravonix.DungeonStatus;

namespace Dravonix.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Prefix of the world map hierarchy: areas hold slots, and slots hold region buttons and
        /// activity flags, for example W + "Area1/Slot2/Region2".
        /// </summary>
        const string W = "SceneMainMenu/Content/GlobalMap/World/";

        /// <summary>
        /// Like the main menu helper but with up to 3000 rounds, and it also updates the LogSender
        /// singleton each round.
        /// </summary>
        internal static void Frames(Func<bool> until)
        {
            for (int i = 0; i < 3000 && !until(); i++)
            {
                FrameLoop.Tick(0.01f);
                Bean<LogSender>.Instance.Update();
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(until());
        }

        /// <summary>
        /// Waits for the target to exist, then clicks and advances one frame so the handler's
        /// follow-up runs.
        /// </summary>
        internal static void Click(string name)
        {
            Frames(() => GameObject.Find(name) != null);
            GameObject.Find(name).SendMessage("OnClick");
            FrameLoop.Tick(0.01f);
            Co.Update();
        }

        /// <summary>
        /// Returns null instead of throwing when the object is absent, so conditions such as
        /// Text("Row1") != null can wait for a row to appear.
        /// </summary>
        internal static string Text(string name)
        {
            GameObject go = GameObject.Find(name);
            return go != null ? go.GetComponent<UILabel>().text : null;
        }

        static void OnServer(Action<global::GameServer> body)
        {
            var server = NetworkTests.Connect("map");
            try
            {
                // The server is handed to the body so a test can reach its port or its private
                // fields.
                body(server);
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        // A new role on the server, that has won dungeon 1 with the stars unless they are none.
        static void NewRole(string name, S stars)
        {
            var user = Bean<UserMan>.Instance;
            // A forced login and sync comes before the role is created, and another one after, so
            // the client holds the new role's data.
            NetworkTests.Run(user.CommitForceLoginAndSyncRole());
            NetworkTests.Run(user.CommitCreateRole(name, 0, ""));
            NetworkTests.Run(user.CommitForceLoginAndSyncRole());
            if (stars != S.DUNGEON_STATUS_NONE)
            {
                DungeonMan dungeons = Bean<DungeonMan>.Instance;
                // Filled by the callback that CommitStartDungeon is given; its dungeon's fightId
                // is needed to finish the same fight.
                TaskDungeonStart.Result started = null;
                var param = new DungeonCreateParam { dungeon = Bean<MapMan>.Instance.GetMapDungeon(1), team = Bean<GameData>.Instance.net.team };
                NetworkTests.Run(dungeons.CommitStartDungeon(param, r => started = r));
                // The finish reports a win with the given stars and must be accepted by the
                // server.
                Assert.True(NetworkTests.Run(dungeons.CommitFinishDungeon(1, started.dungeon.fightId, true, false, new DataFightLog(), new DataFightResult { win = true, status = stars })).IsAccpeted);
            }
        }

        [Fact]
        public void WorldMapFlagsActivityRegionsAndAnUnlockBringsANewAreaOutOfItsClouds()
        {
            NetworkTests.UseTempSave();
            GameData data = Bean<GameData>.Instance;
            data.hasRole = true;
            MapMan map = Bean<MapMan>.Instance;
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
            // Polls until region 1's label is drawn. Region 1's area has its activity flag up and
            // no clouds, while area 1 with region 2 is still under clouds.
            Frames(() => Text(W + "Area0/Slot1/Region1") == "Green Meadows: in progress");
            Assert.NotNull(GameObject.Find(W + "Area0/Slot1/ActivityFlag(Clone)"));
            Assert.Null(GameObject.Find(W + "Area1/Slot2/ActivityFlag(Clone)"));
            Assert.Equal("Stone Cliffs: locked", Text(W + "Area1/Slot2/Region2"));
            Assert.NotNull(GameObject.Find(W + "Area1/Clouds"));
            Assert.Null(GameObject.Find(W + "Area0/Clouds"));

            // Region 1 cleared opens region 2, the first of its area.
            data.net.dungeon.SetCleared(1, S.DUNGEON_STATUS_STAR_1);
            // Clearing dungeons 1 and 2 makes region 1 read as cleared once the map is shown
            // again.
            data.net.dungeon.SetCleared(2, S.DUNGEON_STATUS_STAR_1);
            // Ending activity 2 here means the flag in area 0 is gone after the unlock.
            Config.activitydungeons[2].end_time = 1;
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, new GUIMapCmdUnlockRegion(map.GetRegion(1), map.GetRegion(2), 2));
            Frames(() => Text(W + "Area0/Slot1/Region1") == "Green Meadows: in progress");
            // Right after the switch the clouds over area 1 are still there; they go only after
            // further frames, and region 2 then reads in progress with the notice shown.
            Assert.NotNull(GameObject.Find(W + "Area1/Clouds"));
            Frames(() => GameObject.Find(W + "Area1/Clouds") == null);
            Assert.Equal("Green Meadows: cleared", Text(W + "Area0/Slot1/Region1"));
            Assert.Equal("Stone Cliffs: in progress", Text(W + "Area1/Slot2/Region2"));
            Assert.Equal("Stone Cliffs is open now!", Text("SceneMainMenu/Content/GlobalMap/Notice"));
            Assert.Null(GameObject.Find(W + "Area0/Slot1/ActivityFlag(Clone)"));
            // Restores the shared Config before the next part of the test.
            Config.activitydungeons[2].end_time = 0;

            // The activity ending and starting again in one frame leaves its flag up.
            var globalMap = GameObject.Find("SceneMainMenu/Content/GlobalMap").GetComponent<GUIGlobalMap>();
            // All three Show calls run before any frame, with end_time going from 0 to 1 and back
            // to 0. After one tick the flag is still present.
            globalMap.Show(null, null, null);
            Config.activitydungeons[2].end_time = 1;
            globalMap.Show(null, null, null);
            Config.activitydungeons[2].end_time = 0;
            globalMap.Show(null, null, null);
            FrameLoop.Tick(0.01f);
            Assert.NotNull(GameObject.Find(W + "Area0/Slot1/ActivityFlag(Clone)"));

            // A region whose area the map does not lay out has no transform.
            var bare = new UIMapRegionSet();
            // An area with an empty regions array, and a set built with no laid-out areas, give
            // region 1 no transform.
            GUIMapArea none = new GameObject("None").AddComponent<GUIMapArea>();
            none.regions = new GameObject[0];
            bare.Init(new GUIMapArea[0], none, null, null, null, null);
            Assert.Null(bare.GetRegionTransform(1, false));
        }

        [Fact]
        public void LoginBringsBackTheDungeonsTutorialsAndATeamChangedHere()
        {
            OnServer(server =>
            {
                NewRole("Pia", S.DUNGEON_STATUS_STAR_2);
                var user = Bean<UserMan>.Instance;
                // Copies the team as the role entered the dungeon, before the team screen changes
                // it.
                long[] entered = Bean<GameData>.Instance.net.team.cards.ToArray();
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
                Click("SceneMainMenu/Bottom/Team");
                Click("Member0");
                Click("Icon1");
                // A tutorial recorded only on this client, to see whether login sends it.
                Bean<TutorialMan>.Instance.LocalHistory.Add(new ConfTutorial { id = 1 });
                // After the forced login the team is entered[0] with an empty second slot, and no
                // tutorials are left pending in localchange.
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                Assert.Equal(new[] { entered[0], 0 }, Bean<GameData>.Instance.net.team.cards);
                Assert.Null(Bean<GameData>.Instance.localchange.tutorials);

                // Without the save: the server's dungeons, and the team and tutorials it was sent.
                user.BuildAndLoadNewSave();
                // The new save alone does not know dungeon 1 was cleared; only the login brings
                // that back from the server.
                Assert.False(Bean<DungeonMan>.Instance.IsCleared(1));
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                DataNet net = Bean<GameData>.Instance.net;
                // NewRole won with STAR_2 alone, yet the server's record is STAR_1 | STAR_2.
                Assert.Equal(S.DUNGEON_STATUS_STAR_1 | S.DUNGEON_STATUS_STAR_2, net.dungeon.GetStars(1));
                Assert.False(net.dungeon.IsCleared(2));
                Assert.Equal(new[] { entered[0], 0 }, net.team.cards);
                Assert.True(net.tutorials.Contains(new ConfTutorial { id = 1 }));
                // Region 1 stays in progress because dungeon 2 is not cleared.
                Assert.Equal(MapRegionState.MAP_REGION_STATE_INPROGRESS, Bean<MapMan>.Instance.GetRegionState(1));
            });
        }

        [Fact]
        public void ATeamChangedWhileItsSyncIsUnderWayIsSentLater()
        {
            OnServer(server =>
            {
                NewRole("Eli", S.DUNGEON_STATUS_NONE);
                var user = Bean<UserMan>.Instance;
                DataRoleTeam team = Bean<GameData>.Instance.net.team;
                long[] entered = team.cards.ToArray();
                // Empties slot 1 and marks the team as a local change to be synced.
                team.SetMember(1, 0);
                Bean<GameData>.Instance.localchange.team = team;
                // While the server is busy, the sync goes out and the team screen puts the card back.
                WaitResult<CommitResult> wait;
                // Takes the server's private sync field by reflection and locks on it while the
                // sync goes out, then restores the card inside the same lock, so the change comes
                // after the sync has already picked up the team.
                lock (typeof(global::GameServer).GetField("sync", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server))
                {
                    wait = Bean<TimeMan>.Instance.CommitSyncTime();
                    team.SetMember(1, entered[1]);
                }
                // The sync completes only after the lock is released.
                NetworkTests.Run(wait);
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                // A new save followed by a login reads the team back from the server, so the
                // equality shows the restored card was sent by a later sync.
                user.BuildAndLoadNewSave();
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                Assert.Equal(entered, Bean<GameData>.Instance.net.team.cards);
            });
        }

        [Fact]
        public void RankingShowsTheServersRolesInTheOrderOfEachTopList()
        {
            OnServer(server =>
            {
                NewRole("Ada", S.DUNGEON_STATUS_STAR_3);
                var user = Bean<UserMan>.Instance;
                // A second connection to the same server port under "map-b" makes the next NewRole
                // create a separate role, Bo, on the same server.
                Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(new ConfServer { host = "127.0.0.1", port = server.Port }, "map-b", 0, "", "", "", "", "", user.OnConnectServer));
                NewRole("Bo", S.DUNGEON_STATUS_NONE);
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, new GUIActivityMap.Cmd());
                Click("Ranking");
                // Rankings arrive from the server, so the test waits until the second row exists.
                Frames(() => Text("Row1") != null);
                // The asterisk marks the order in use. Ada's value of 2 comes from her dungeon 1
                // win with STAR_3, and Bo played nothing and has 0.
                Assert.Equal("Stars *", Text("Order0"));
                Assert.Equal(new[] { "1. Ada Lv.1: 2", "2. Bo Lv.1: 0" }, new[] { Text("Row0"), Text("Row1") });
                // Under the second order both values are 1, and Ada is still listed first.
                Click("Order1");
                Assert.Equal(new[] { "1. Ada Lv.1: 1", "2. Bo Lv.1: 1" }, new[] { Text("Row0"), Text("Row1") });
            });
        }
    }
}

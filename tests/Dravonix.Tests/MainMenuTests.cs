/*
 * Drives the main menu through the frame loop and checks what its labels show. Each UI test makes
 * a fresh role on a local server connected through NetworkTests, switches the game to the main
 * menu with a chosen command, then clicks named objects and reads their UILabel text. Frames pumps
 * FrameLoop and Co until a condition holds. Find waits for an object to appear, and Click sends
 * OnClick and advances one more frame. Two tests skip the UI and call the list providers and the
 * team picker directly on a temporary save. State is shared through Bean singletons and Config, so
 * a test that changes Config sets it back before it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// Stops after at most 1000 rounds of a 0.01 s tick, a coroutine pass and a 2 ms sleep, so
        /// a condition that never holds fails the final assertion instead of hanging the run.
        /// </summary>
        static void Frames(Func<bool> until)
        {
            for (int i = 0; i < 1000 && !until(); i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(until());
        }

        /// <summary>
        /// Waits until the object exists, so a lookup right after a click does not fail on a screen
        /// that appears a frame or more later.
        /// </summary>
        static GameObject Find(string name)
        {
            Frames(() => GameObject.Find(name) != null);
            return GameObject.Find(name);
        }

        /// <summary>
        /// The extra tick and coroutine pass after OnClick let the click's follow-up work run
        /// before the next step looks for objects.
        /// </summary>
        static void Click(string name)
        {
            Find(name).SendMessage("OnClick");
            FrameLoop.Tick(0.01f);
            Co.Update();
        }

        /// <summary>
        /// Assumes the object carries a UILabel; without one the text read throws instead of
        /// returning null.
        /// </summary>
        static string Text(string name)
        {
            return Find(name).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Full hierarchy path of the region map's dungeon buttons. A bare name such as "Dungeon1"
        /// reads the button's own status label, while this prefix plus
        /// "Dungeon1/IconNormal(Clone)/Title" reaches the title inside its icon.
        /// </summary>
        const string Dungeons = "SceneMainMenu/Content/RegionMap/Dungeons/";

        // A new role on the stand-in server, in the menu.
        static void InMenu(string name, object command, Action body)
        {
            // The FightServer singleton outlives each test, so it is exited before the new
            // connection is made.
            Bean<FightServer>.Instance.Exit();
            // The connection name is "menu-" plus the role name, for example "menu-Ivo".
            var server = NetworkTests.Connect("menu-" + name);
            try
            {
                var user = Bean<UserMan>.Instance;
                // Order matters: log in and sync, create the role, then force a second login and
                // sync so the client holds the new role's data before the menu opens.
                NetworkTests.Run(user.CommitLoginAndSyncRole(0, 0));
                NetworkTests.Run(user.CommitCreateRole(name, 0, ""));
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                // The command picks the screen the menu opens on; the tests that pass null start
                // by clicking Region1.
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, command);
                body();
            }
            finally
            {
                // Runs even when an assertion in body throws, so the connection is closed and the
                // server stopped before the next test connects.
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void MenuOpensOnItsCommandAndReachesMapTeamAndDungeonList()
        {
            InMenu("Ivo", new GameMainMenu.CmdFromLogin(), () =>
            {
                // Opened from login, the menu shows region 1 and has no Back button.
                Assert.Equal("Green Meadows: in progress", Text("Region1"));
                Assert.Null(GameObject.Find("SceneMainMenu/Back"));
                Click("SceneMainMenu/Bottom/Team");
                Assert.Equal("1. Ember Fox Lv.1", Text("Member0"));
                // The team screen reached from the bottom bar has no Start button.
                Assert.Null(GameObject.Find("Start"));
                Click("Back");
                Click("Dungeons");
                // The first Menu0 is the first region in the text list. Picking it replaces the
                // rows with that region's dungeons, so Menu0 then reads "Mossy Path", and Back
                // returns to a list titled with the region's name.
                Click("Menu0");
                Assert.Equal("Mossy Path", Text("Menu0"));
                Click("Menu0");
                Assert.Equal("Mossy Path", Text("SceneMainMenu/Content/BattleTeam/Title"));
                Click("Back");
                Assert.Equal("Green Meadows", Text("SceneMainMenu/Content/TextMenu/Title"));

                // Switching with a region map command for region 1 opens that region's dungeons
                // directly; Map then goes back to the world map, where Region1 is shown and the
                // dungeon buttons are gone.
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, new GUIRegionMap.Cmd(Bean<MapMan>.Instance.GetRegion(1), 0, 0, null));
                Assert.Equal("Open", Text("Dungeon1"));
                Click("Map");
                Assert.NotNull(GameObject.Find("Region1"));
                Assert.Null(GameObject.Find("Dungeon1"));
            });
        }

        [Fact]
        public void RegionMapShowsItsDungeonsAndALockedOneCannotBeEntered()
        {
            InMenu("Lux", null, () =>
            {
                Click("Region1");
                Assert.Equal("Mossy Path", Text(Dungeons + "Dungeon1/IconNormal(Clone)/Title"));
                // The bare "Dungeon2" name reads the button's status label, not its title.
                Assert.Equal("Locked", Text("Dungeon2"));
                Click("Dungeon2");
                Assert.Equal("Clear the dungeon before this one first.", Text("MessageBox/Text"));
                Click("Ok");
                // A refused dungeon never opens the team screen, so no Member0 exists.
                Assert.Null(GameObject.Find("Member0"));
                Click("Back");
                Click("Region2");
                Assert.Equal("This region is not open yet.", Text("MessageBox/Text"));
                Click("Ok");

                // Only the star 1 and star 3 flags are set. The icon then shows Star3 but no
                // Star2, so each star object follows its own flag rather than a count of stars.
                Bean<GameData>.Instance.net.dungeon.SetCleared(1, DungeonStatus.DUNGEON_STATUS_STAR_1 | DungeonStatus.DUNGEON_STATUS_STAR_3);
                Click("Region1");
                Assert.Equal("Cleared", Text("Dungeon1"));
                Assert.NotNull(GameObject.Find(Dungeons + "Dungeon1/IconNormal(Clone)/Star3"));
                Assert.Null(GameObject.Find(Dungeons + "Dungeon1/IconNormal(Clone)/Star2"));
                Click("Dungeon2");
                // Once dungeon 1 is cleared, dungeon 2 opens its battle team instead of the locked
                // message.
                Assert.Equal("Old Grove", Text("SceneMainMenu/Content/BattleTeam/Title"));
            });
        }

        [Fact]
        public void ListsGiveTheRegionsAndDungeonsInTheirOrder()
        {
            NetworkTests.UseTempSave();
            MapMan map = Bean<MapMan>.Instance;
            // Reads a provider by index from 0 to Count - 1 into an array, so whole lists can be
            // compared with Assert.Equal.
            Func<IDataProvoider, object[]> rows = p => Enumerable.Range(0, p.Count).Select(i => p[i]).ToArray();
            var regions = new List<MapRegion> { map.GetRegion(2), map.GetRegion(1) };
            // The region list keeps the order it was given, region 2 before region 1, rather than
            // sorting by id.
            Assert.Equal(regions.Cast<object>(), rows(new CmdMapRegionList(null, regions, "Two").ToDataProvidor()));

            // A dungeon list provider's ToString is its region's name.
            IDataProvoider world = new CmdMapDungeonList(null, map.GetRegion(1)).ToDataProvidor();
            Assert.Equal(new[] { 1, 2 }, rows(world).Select(d => ((MapDungeon)d).dungeonid));
            Assert.Equal("Green Meadows", world.ToString());
            IDataProvoider activity = new CmdMapDungeonList(null, map.GetRegion(3)).ToDataProvidor();
            Assert.Equal(new[] { 4 }, rows(activity).Select(d => ((MapDungeon)d).dungeonid));
            // A null region gives no provider at all rather than an empty one.
            Assert.Null(new CmdMapDungeonList(null, null).ToDataProvidor());

            Assert.Equal(new[] { map.GetRegion(3) }, map.GetActiveActivityRegions(1));
            Assert.Equal(new[] { map.GetRegion(1) }, map.GetActiveActivityRegions(0));
            Assert.True(Bean<DungeonMan>.Instance.IsAccessible(Config.Get<ConfDungeon>(4)));
            // An end_time of 1 makes the activity inactive while 0 leaves it active. With it
            // ended, both the region list and dungeon 4's access go; the next line restores it
            // because Config is static and shared with other tests.
            Config.activitydungeons[1].end_time = 1;
            Assert.Empty(map.GetActiveActivityRegions(1));
            Assert.False(Bean<DungeonMan>.Instance.IsAccessible(Config.Get<ConfDungeon>(4)));
            Config.activitydungeons[1].end_time = 0;
        }

        [Fact]
        public void StartingWithTheTeamEntersTheDungeonOnTheServerAndBeginsTheFight()
        {
            InMenu("Sol", null, () =>
            {
                DataNet net = Bean<GameData>.Instance.net;
                // Keeps the id of the second team card to compare with the team the server holds
                // later.
                long second = net.team.cards[1];
                Click("Region1");
                Click("Dungeon1");
                Click("Member0");
                // The card already in the team is shown Darken in the picker; clicking it takes it
                // out, so slot 1 reads "(empty)".
                Assert.Equal("Ember Fox card/ember_fox #1 Lv.1 (Darken)", Text("Icon0"));
                Click("Icon0");
                Click("Back");
                Assert.Equal("1. (empty)", Text("Member0"));
                Click("Start");
                // Both sides must agree before the checks: the role's data names dungeon 1 and the
                // FightServer reports a normal fight.
                Frames(() => net.server_in_fight_dungeon_id == 1 && Bean<FightServer>.Instance.IsInNormalFight());
                Assert.Equal(25, net.role.sp);
                Assert.Equal(1, net.server_in_fight_dungeon_id);

                // The server keeps the team the role entered with.
                NetworkTests.Run(Bean<UserMan>.Instance.CommitForceLoginAndSyncRole());
                // After a fresh sync the team is {0, second}, so the emptied first slot went to
                // the server along with the start.
                Assert.Equal(new[] { 0, second }, Bean<GameData>.Instance.net.team.cards);
                // Cancelling the fight must be accepted, and it ends the fight before InMenu
                // disconnects.
                Assert.True(NetworkTests.Run(Bean<GameMan>.Instance.GetState<GameFight>().CancelCurrentFight()).IsAccpeted);
            });
        }

        [Fact]
        public void StartIsRefusedWithoutStaminaTeamOrOwnedCards()
        {
            InMenu("Kai", null, () =>
            {
                DataNet net = Bean<GameData>.Instance.net;
                Click("Region1");
                Click("Dungeon1");
                // Stamina is checked first: with sp at 4 the stamina message shows, before any
                // team check.
                net.role.sp = 4;
                Click("Start");
                Assert.Equal("Not enough stamina.", Text("MessageBox/Text"));
                Click("Ok");
                net.role.sp = 30;
                // The original list is kept so the last case can pair one owned card with serial
                // 999, which the role does not own.
                List<long> cards = net.team.cards;
                net.team.cards = new List<long> { 0, 0 };
                Click("Start");
                Assert.Equal("Put at least one card in the team.", Text("MessageBox/Text"));
                Click("Ok");
                net.team.cards = new List<long> { cards[0], 999 };
                Click("Start");
                Assert.Equal("That is not there.", Text("MessageBox/Text"));
                Click("Ok");
                // None of the refused starts created a fight state or told the server about a
                // dungeon.
                Assert.Null(Bean<GameMan>.Instance.GetState<GameFight>());
                Assert.Equal(0, net.server_in_fight_dungeon_id);
            });
        }

        [Fact]
        public void TeamPickerFillsOpenSlotsOnlyAndNoCardTwice()
        {
            NetworkTests.UseTempSave();
            DataNet net = Bean<GameData>.Instance.net;
            // Six cards with serials 1 to 6, stored in the card table under their serials.
            var c = Enumerable.Range(1, 6).Select(i => new DataCard(i, 1 + i % 5, i, 0, 0, 0, 0, 0, 0)).ToArray();
            foreach (DataCard card in c)
            {
                net.card.cards[card.serial] = card;
            }
            net.team = new DataRoleTeam { cards = new List<long> { 1, 2 } };
            var go = new GameObject("TeamTest");
            // The flags mark slot 2 as closed, and slots 0, 1, 3 and 4 as open.
            var cmd = new CmdSelectTeamMember(go.AddComponent<GUIBattleTeam>(), net.team, new[] { true, true, false, true, true });
            // OnClick returns an action that is invoked at once. Serial 3 lands in slot 3, because
            // slots 0 and 1 are held and slot 2 is closed.
            cmd.OnClick(c[2])();
            Assert.Same(c[2], net.team.Member(3));
            cmd.OnClick(c[3])();
            Assert.Equal(new long[] { 1, 2, 0, 3, 4 }, net.team.cards);
            // With every open slot filled, serial 5 is Transparent, and clicking it leaves the
            // team unchanged.
            Assert.Equal(DisplayIconStatus.Transparent, cmd.GetCardStatus(c[4]));
            cmd.OnClick(c[4])();
            Assert.False(net.team.Contains(c[4]));
            // Clicking a card that is in the team removes it and empties slot 0. Serial 5 then
            // fills that slot, and clicking serial 3 empties slot 3, giving {5, 2, 0, 0, 4}.
            cmd.OnClick(c[0])();
            Assert.Null(net.team.Member(0));
            cmd.OnClick(c[4])();
            cmd.OnClick(c[2])();
            Assert.Equal(new long[] { 5, 2, 0, 0, 4 }, net.team.cards);
            Assert.Equal(DisplayIconStatus.Darken, cmd.GetCardStatus(c[4]));
            Assert.Equal(10, cmd.GetData().Count());
            Assert.Equal(0, cmd.IndexOfCard(c[5]));
            // The test object is destroyed so no GUIBattleTeam is left in the scene for later
            // tests.
            UnityEngine.Object.Destroy(go);
        }
    }
}

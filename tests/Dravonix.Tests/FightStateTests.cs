/*
 * Plays the fight flow end to end through the client against a local server. EnterDungeon makes a
 * fresh role whose team is all its cards, starts dungeon 1 over the network, switches the game to
 * the fight state and clicks through the opening conversation; FightReplayTests reuses it. Frames
 * drives frames and coroutines until a condition holds. The tests check the fight screen and
 * giving up, and a win committed with its rewards, its result screen and a sweep.
 */
using System;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class FightStateTests
    {
        static void Frames(Func<bool> until)
        {
            // Each pass advances the frame loop by 0.01 s, runs coroutines and sleeps 2 ms. 2000
            // passes allow about 20 s of game time.
            for (int i = 0; i < 2000 && !until(); i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
            // The condition is checked once more, so running out of passes fails the test.
            Assert.True(until());
        }

        static string Text(string path)
        {
            // GameObject.Find returns null for a missing path, so the lookup then throws.
            return GameObject.Find(path).GetComponent<UILabel>().text;
        }

        // A new role with its cards as its team, in dungeon 1 on the server, then the fight state.
        internal static DataDungeon EnterDungeon(string name)
        {
            var user = Bean<UserMan>.Instance;
            var data = Bean<GameData>.Instance;
            // Logs in, creates the role and logs in again with a sync, in this order, each call
            // waited for by NetworkTests.Run.
            NetworkTests.Run(user.CommitLoginAndSyncRole(0, 0));
            NetworkTests.Run(user.CommitCreateRole(name, 0, ""));
            NetworkTests.Run(user.CommitForceLoginAndSyncRole());
            // The team is every card the new role holds.
            data.net.team = new DataRoleTeam { cards = data.net.card.cards.Keys.ToList() };
            TaskDungeonStart.Result started = null;
            var param = new DungeonCreateParam { dungeon = Bean<MapMan>.Instance.GetMapDungeon(1), team = data.net.team };
            // The callback captures the server's result, and its dungeon is what the fight is
            // started with.
            Assert.True(NetworkTests.Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskDungeonStart.Result>(new TaskDungeonStart(param), r => started = r, null)).IsAccpeted);
            Bean<GameMan>.Instance.SwitchTo(GameStateType.Fight, started.dungeon);
            Frames(() => Bean<FightServer>.Instance.IsInNormalFight() && GameObject.Find("SceneFight/GiveUp") != null);
            // The battle's conversation goes on with Next; its mask holds the other clicks.
            bool talked = false;
            Frames(() =>
            {
                GameObject next = GameObject.Find("TutorialNext");
                next?.SendMessage("OnClick");
                // talked records that Next showed at least once. Without it, the wait would end
                // before the conversation appears.
                talked |= next != null;
                return talked && next == null && !Bean<UiMan>.Instance.IsCamerasLocked;
            });
            return started.dungeon;
        }

        [Fact]
        public void FightBeginsOnTheFightScreenAndGivingUpLeavesTheDungeon()
        {
            var server = NetworkTests.Connect("fight-a");
            try
            {
                DataDungeon dungeon = EnterDungeon("Fay");
                var data = Bean<GameData>.Instance;
                Assert.Same(dungeon, data.localfight.dungeon);
                // The new role's team fills two slots.
                Assert.Equal(2, data.localfight.team.cards.Count(c => c != null));
                // A fight can be restored while it is running. After giving up it no longer can.
                Assert.True(data.localfight.CanRestore());
                Assert.Equal("Mossy Path", Text("SceneFight/Dungeon"));
                Assert.Equal("Battle 1/1", Text("SceneFight/Battle"));

                GameObject.Find("SceneFight/GiveUp").SendMessage("OnClick");
                Frames(() => Bean<GameMan>.Instance.GetState<GameMainMenu>() != null);
                Assert.False(Bean<FightServer>.Instance.IsInFight());
                Assert.False(data.localfight.CanRestore());
                // A second leave of dungeon 1 comes back with retcode 3.
                Assert.Equal(3, NetworkTests.Run(Bean<DungeonMan>.Instance.CommitLeaveDungeon(1)).retcode);
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void WinIsCommittedShownAndEndsOnTheRegionMap()
        {
            var server = NetworkTests.Connect("fight-b");
            string menu = null;
            // Keeps the main-menu log line so the screen the menu opened on can be checked after
            // the win.
            Action<LogLine> listen = l => { if (l.msg.StartsWith("Main menu opens on")) menu = l.msg; };
            LogMan.EventReceiveLog += listen;
            try
            {
                EnterDungeon("Wyn");
                var data = Bean<GameData>.Instance;
                int money = data.net.role.money;
                // The engine's part: three moves, then the monsters fall.
                for (int i = 0; i < 3 && !data.localfight.IsSuccess(); i++)
                {
                    DataCellPosPair move = Bean<FightServer>.Instance.FindBestMove();
                    Bean<FightServer>.Instance.DoAction(new DataFightLogActionMoveCell { row1 = move.Pos1.Row, col1 = move.Pos1.Col, row2 = move.Pos2.Row, col2 = move.Pos2.Col });
                }
                if (!data.localfight.IsSuccess())
                {
                    Bean<FightServer>.Instance.DoAction(new DataFightLogActionKillMonsters());
                }
                // Read before Win, because the rank line shows this count.
                int rounds = data.localfight.log.result.rounds;
                // Clearing is recorded only once Win commits.
                Assert.False(Bean<DungeonMan>.Instance.IsCleared(1));
                Bean<GameMan>.Instance.GetState<GameFight>().Win();

                Frames(() => GameObject.Find("SceneFightResult/Result/Continue") != null);
                Assert.Equal("Stars: 3 (3 new)", Text("SceneFightResult/Result/Stars"));
                Assert.Equal("Your rank: 1 (" + rounds + " rounds)", Text("SceneFightResult/Result/Rank"));
                GameObject.Find("SceneFightResult/Result/Continue").SendMessage("OnClick");
                Frames(() => Bean<GameMan>.Instance.GetState<GameMainMenu>() != null);

                Assert.Equal("Main menu opens on GUIRegionMap+Cmd", menu);
                Assert.True(Bean<DungeonMan>.Instance.IsCleared(1));
                Assert.Equal(money + 100, data.net.role.money);
                Assert.Equal(1, data.net.items.Count(3001));
                Assert.False(data.localfight.CanRestore());
                // The server has it cleared: only a cleared dungeon is swept through its battles.
                TaskDungeonWipeOut.Result swept = null;
                // The sweep succeeds only because the server already has dungeon 1 cleared.
                NetworkTests.Run(Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskDungeonWipeOut.Result>(new TaskDungeonWipeOut(1, 1), r => swept = r, null));
                Assert.Single(swept.dungeon.battles);
            }
            finally
            {
                LogMan.EventReceiveLog -= listen;
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }
    }
}

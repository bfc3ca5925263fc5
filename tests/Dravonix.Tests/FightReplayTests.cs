/*
 * Plays whole fights against a local game server and checks restarting, replaying the last fight
 * from the main menu and from a chosen step, catching a fight whose checksums no longer match its
 * log and uploading its replay, and sweeping a cleared dungeon until stamina runs out. Every test
 * runs its body inside InDungeon, which connects, creates a role and enters dungeon 1, then always
 * exits the fight, disconnects and stops the server. Fight steps go to the shared FightServer as
 * log actions. The screen is driven with Click, Frames and Text, which come from MapTests through
 * the static using.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;
using static Dravonix.Tests.MapTests;

namespace Dravonix.Tests
{
    public class FightReplayTests
    {
        /// <summary>
        /// Captured once for the class, so InDungeon and every test body act on this same
        /// FightServer instance.
        /// </summary>
        static readonly FightServer Server = Bean<FightServer>.Instance;

        /// <summary>
        /// Used as the Frames condition after a fight ends: it holds once GameMan has a
        /// GameMainMenu state.
        /// </summary>
        static bool InMainMenu()
        {
            return Bean<GameMan>.Instance.GetState<GameMainMenu>() != null;
        }

        // A new role fighting in dungeon 1 of a stand-in server; no fight is left to the next test.
        static void InDungeon(string name, Action<global::GameServer> test)
        {
            // Connect runs before the try, so a failed connection has no server to stop.
            var server = NetworkTests.Connect(name);
            try
            {
                FightStateTests.EnterDungeon(name);
                test(server);
            }
            finally
            {
                // Runs even when EnterDungeon or the test body fails. The fight is exited first,
                // then the client disconnects before the server it talks to is stopped.
                Server.Exit();
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void RestartBeginsTheSameDungeonAfresh()
        {
            InDungeon("Rue", server =>
            {
                // The dungeon object and the stamina are recorded before restarting, so the test
                // can show the restart reuses the same entry and charges no stamina again.
                DataDungeon dungeon = Server.GetFight().dungeon;
                int sp = Bean<GameData>.Instance.net.role.sp;
                // One logged action makes the log non-empty, so the empty log awaited below proves
                // a fresh fight began.
                Server.DoAction(new DataFightLogActionSelectTarget { targetPos = 1 });
                Click("SceneFight/Restart");
                // Waiting for the Restart button as well makes sure the new fight screen is up
                // before the assertions run.
                Frames(() => Server.IsInNormalFight() && Server.GetFight().log.actions.Count == 0 && GameObject.Find("SceneFight/Restart") != null);
                Assert.Same(dungeon, Server.GetFight().dungeon);
                Assert.Equal(sp, Bean<GameData>.Instance.net.role.sp);
            });
        }

        [Fact]
        public void TheLastFightReplaysFromTheMenuAndAgainFromAStepThatItHas()
        {
            InDungeon("Sol", server =>
            {
                // Two target choices and the engine's best move give the three logged actions that
                // the replay label counts.
                Server.DoAction(new DataFightLogActionSelectTarget { targetPos = 1 });
                Server.DoAction(new DataFightLogActionSelectTarget { targetPos = 0 });
                DataCellPosPair p = Server.FindBestMove();
                Server.DoAction(new DataFightLogActionMoveCell { row1 = p.Pos1.Row, col1 = p.Pos1.Col, row2 = p.Pos2.Row, col2 = p.Pos2.Col });
                // Giving up ends the fight, and the replay button then plays this last fight.
                Click("SceneFight/GiveUp");
                Frames(InMainMenu);

                Click("SceneMainMenu/Bottom/Replay");
                Frames(() => Server.IsInReplay() && GameObject.Find("SceneFight/Replay") != null);
                // A replay opens at action 0 and offers no Restart button.
                Assert.Equal("Replay from action 0 of 3", Text("SceneFight/Replay"));
                Assert.Null(GameObject.Find("SceneFight/Restart"));
                // 4 lies past the three logged actions, so the replay refuses it with a message
                // box.
                GameObject.Find("SceneFight/ReplayControls/ReplayStep").GetComponent<UIInput>().value = "4";
                Click("SceneFight/ReplayControls/ReplayFrom");
                Frames(() => Text("MessageBox/Text") == "The replay has no such step.");
                Click("MessageBox/Ok");
                GameObject.Find("SceneFight/ReplayControls/ReplayStep").GetComponent<UIInput>().value = "2";
                Click("SceneFight/ReplayControls/ReplayFrom");
                Frames(() => GameObject.Find("MessageBox/Text") != null);
                // Started from step 2, the replay runs to its end on its own. The fight log still
                // holds all 3 actions, so replaying does not append to it.
                Assert.Equal("Replay from action 2 of 3", Text("SceneFight/Replay"));
                Assert.Equal("The replay is over.", Text("MessageBox/Text"));
                Assert.Equal(3, Server.GetFight().log.actions.Count);
                // Begun again from a step, the replay closes the message of its end and goes on.
                GameObject.Find("SceneFight/ReplayControls/ReplayStep").GetComponent<UIInput>().value = "1";
                Click("SceneFight/ReplayControls/ReplayFrom");
                Frames(() => Text("SceneFight/Replay") == "Replay from action 1 of 3");
                // Checked straight after the label changes: the end message from the earlier run
                // is already gone.
                Assert.Null(GameObject.Find("MessageBox"));
                Frames(() => GameObject.Find("MessageBox/Text") != null);
                // After the second end message, OK leaves the replay for the main menu.
                Click("MessageBox/Ok");
                Frames(InMainMenu);
            });
        }

        [Fact]
        public void AFightThatDoesNotPlayAsLoggedIsCaughtAndItsReplayUploaded()
        {
            // Holds the log server URL found before the test. It stays null if the body never
            // reached the change, which is why the finally block falls back with ??.
            string url = null;
            // The test reads the received log from this uploads folder under streaming assets.
            string uploads = Path.Combine(Application.streamingAssetsPath, "log", "uploads");
            string name = null;
            try
            {
                InDungeon("Vic", server =>
                {
                    url = Config.serverconst.log_server_url;
                    Config.serverconst.log_server_url = "http://127.0.0.1:" + (server.Port + 1) + "/log";
                    DataLocalFight fight = Bean<GameData>.Instance.localfight;
                    // The upload is matched as any prefix, then "_", then this name. For example,
                    // role 12 and fightId 34 give replay_12_1_34.xml, which is found by the
                    // pattern *_replay_12_1_34.xml.
                    name = string.Format("replay_{0}_1_{1}.xml", Bean<GameData>.Instance.net.role.id, fight.dungeon.fightId);
                    Server.DoAction(new DataFightLogActionSelectTarget { targetPos = 1 });
                    // Changes the hp recorded in checksum 1 after the first action, so replaying
                    // the log no longer matches it. Validation reports this as "Desync: after 1
                    // actions".
                    fight.log.checksums[1].playerHp++;
                    Server.DoAction(new DataFightLogActionKillMonsters());
                    // Winning starts the end-of-fight path that checks the log and uploads the
                    // replay before the result screen.
                    Bean<GameMan>.Instance.GetState<GameFight>().Win();

                    Frames(() => GameObject.Find("MessageBox/Text") != null);
                    Assert.Equal("The log was sent. Thank you!", Text("MessageBox/Text"));
                    // Exactly one upload may match this fight's name.
                    string sent = File.ReadAllText(Assert.Single(Directory.GetFiles(uploads, "*_" + name)));
                    Assert.Contains("ClientValidation: Desync: after 1 actions", sent);
                    Click("MessageBox/Ok");
                    Click("SceneFightResult/Result/Continue");
                    Frames(InMainMenu);
                });
            }
            finally
            {
                Config.serverconst.log_server_url = url ?? Config.serverconst.log_server_url;
                // Deletes only this test's uploads. It is skipped when the folder is missing or
                // the body never set the name.
                foreach (string file in Directory.Exists(uploads) && name != null ? Directory.GetFiles(uploads, "*_" + name) : new string[0])
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void AClearedDungeonIsSweptForItsStaminaUntilTheServerRefuses()
        {
            InDungeon("Uma", server =>
            {
                DataNet net = Bean<GameData>.Instance.net;
                // Killing the monsters and winning marks dungeon 1 cleared, which is what allows
                // it to be swept.
                Server.DoAction(new DataFightLogActionKillMonsters());
                Bean<GameMan>.Instance.GetState<GameFight>().Win();
                Click("SceneFightResult/Result/Continue");
                Frames(InMainMenu);
                // Opens the battle team panel for dungeon 1, where the WipeOut button and its cost
                // label sit.
                Bean<SceneMainMenu>.Instance.NavigatorAdvanceBattleTeam(Bean<MapMan>.Instance.GetMapDungeon(1));

                var said = new List<string>();
                // Six sweeps: the fifth still succeeds and the sixth is refused. Ending at 0
                // stamina with six Bronze Shards fits one shard from the win plus five sweeps of 5
                // stamina each.
                for (int i = 0; i < 6; i++)
                {
                    Click("SceneMainMenu/Content/BattleTeam/WipeOut");
                    Frames(() => GameObject.Find("MessageBox/Text") != null);
                    said.Add(Text("MessageBox/Text"));
                    Click("MessageBox/Ok");
                    // Waits for the box to close before the next click, so each pass reads a fresh
                    // message.
                    Frames(() => GameObject.Find("MessageBox") == null);
                }
                Assert.Equal("Swept! You got: Bronze Shard x1", said[4]);
                Assert.Equal("Not enough stamina.", said[5]);
                Assert.Equal(0, net.role.sp);
                Assert.Equal(6, net.items.Count(3001));
                Assert.Equal("Takes 5 stamina (you have 0)", Text("SceneMainMenu/Content/BattleTeam/Cost"));
            });
        }
    }
}

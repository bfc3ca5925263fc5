/*
 * Tests TutorialMan with tutorial rows built in code. Begin gives each test a temp save, breaks
 * any running tutorial and replaces Config.tutorials with the given rows. The helpers run frames
 * until a condition holds, click TutorialNext, and treat a tutorial as over when
 * IsTutorialStopEscape turns false. xUnit makes a new instance for each test and calls Dispose
 * after it, which exits any fight and breaks any tutorial so the next test starts clean.
 */
using System;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;
using T = Dravonix.TutorialType;
using G = Dravonix.TutorialTrigger;

namespace Dravonix.Tests
{
    public class TutorialTests : IDisposable
    {
        /// <summary>
        /// Fetched once when the class is first used and shared by all tests.
        /// </summary>
        static readonly TutorialMan Man = Bean<TutorialMan>.Instance;
        const string M = "SceneMainMenu/Content/";

        static bool Locked
        {
            get { return Bean<UiMan>.Instance.IsCamerasLocked; }
        }

        /// <summary>
        /// Up to 1000 frames of 0.01 s with coroutine updates, then asserts the condition, so a
        /// timeout fails the test.
        /// </summary>
        static void Frames(Func<bool> until)
        {
            for (int i = 0; i < 1000 && !until(); i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
            }
            Assert.True(until());
        }

        /// <summary>
        /// With a text given, the object's UILabel must also show exactly that text.
        /// </summary>
        static bool Shows(string name, string text = null)
        {
            GameObject go = GameObject.Find(name);
            return go != null && (text == null || go.GetComponent<UILabel>().text == text);
        }

        /// <summary>
        /// When doc is given, it also waits for the Document label to show the localized
        /// "tutorial." + doc. One coroutine update after the click moves the tutorial on.
        /// </summary>
        static void Next(string doc = null)
        {
            Frames(() => Shows("TutorialNext") && (doc == null || Shows("Document", Locale.L("tutorial." + doc))));
            GameObject.Find("TutorialNext").SendMessage("OnClick");
            Co.Update();
        }

        static void Ended()
        {
            Frames(() => !Man.IsTutorialStopEscape());
        }

        /// <summary>
        /// True once id is in the local tutorial history.
        /// </summary>
        static bool Played(int id)
        {
            return Man.LocalHistory.ids.Contains(id);
        }

        static void Break()
        {
            Co.Start(Man.BreakCurrentTutorial());
            Ended();
        }

        // A role's new save with only these tutorials.
        static DataNet Begin(params ConfTutorial[] rows)
        {
            NetworkTests.UseTempSave();
            Break();
            Bean<GameData>.Instance.hasRole = true;
            Config.tutorials.Clear();
            Array.ForEach(rows, r => Config.tutorials[r.id] = r);
            return Bean<GameData>.Instance.net;
        }

        static void Menu()
        {
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
            Frames(() => Shows(M + "GlobalMap"));
        }

        /// <summary>
        /// show_once is true unless stated, so such a row plays once.
        /// </summary>
        static ConfTutorial Row(int id, T t, G g, int subject, bool once = true)
        {
            return new ConfTutorial { id = id, tutorial = t, trigger_type = g, trigger_subject_id = subject, show_once = once };
        }

        public void Dispose()
        {
            Bean<FightServer>.Instance.Exit();
            Break();
        }

        [Fact]
        public void TriggerPlaysOnceAndRecords()
        {
            // Row 1 plays once after dungeon 7. Row 2 has subject 0 and may repeat.
            Begin(Row(1, T.TUTORIAL_TYPE_TASK, G.TUTORIAL_TRIGGER_AFTER_DUNGEON, 7), Row(2, T.TUTORIAL_TYPE_TEAM, G.TUTORIAL_TRIGGER_AFTER_DUNGEON, 0, false));
            Menu();
            Man.TriggerAfterDungeonTutorial(7);
            Next("task.1");
            Ended();
            Assert.True(Played(1));
            // Then the next match, again when done; not while it runs.
            Func<bool> again = () => Man.Trigger(G.TUTORIAL_TRIGGER_AFTER_DUNGEON, 7);
            Assert.True(again());
            Next();
            Next();
            Ended();
            // Row 1 is recorded and does not match again. Row 2 runs every time, so the first call
            // starts it and the second, made while it runs, returns false.
            Assert.True(Played(2) && again() && !again());
        }

        [Fact]
        public void ForcedCutsOffUnforcedUnrecorded()
        {
            // Row 1 is an unforced tutorial on opening the dungeon list, and row 2 is a forced
            // task tutorial.
            Begin(Row(1, T.TUTORIAL_TYPE_UNFORCED_DUNGEON, G.TUTORIAL_TRIGGER_OPEN_DUNGEON_LIST, 1), Row(2, T.TUTORIAL_TYPE_TASK, G.TUTORIAL_TRIGGER_AFTER_DUNGEON, 1));
            Menu();
            Man.TriggerOpenRegionMap(Bean<MapMan>.Instance.GetRegion(1));
            Frames(() => Shows("Arrow"));
            // The unforced tutorial shows its arrow without stopping escape or locking the
            // cameras.
            Assert.False(Man.IsTutorialStopEscape() || Locked);
            Man.TriggerAfterDungeonTutorial(1);
            Assert.True(Man.IsTutorialStopEscape());
            Next();
            Ended();
            // The forced tutorial replaced the unforced one, and only the forced one was recorded.
            Assert.True(Played(2) && !Played(1));
        }

        [Fact]
        public void ConversationPlaysUntilCleared()
        {
            // Dungeon 2 is marked cleared with one star for the second trigger below.
            var begin = default(ConfFightConversation.FightConversationTrigger);
            Begin().dungeon.SetCleared(2, DungeonStatus.DUNGEON_STATUS_STAR_1);
            Co.Start(Man.TriggerDungeonConversation(begin, 1, 1));
            Assert.True(Shows("Sentence", Locale.L("conversation.1")));
            Assert.True(Locked);
            Next();
            Assert.True(Shows("Speaker", "Slime answers:"));
            Next();
            Frames(() => !Shows("SceneTutorial") && !Locked);
            // Not in a cleared dungeon.
            Co.Start(Man.TriggerDungeonConversation(begin, 2, 1));
            Assert.False(Shows("SceneTutorial"));
        }

        // No runs; a bomb at (5,6) far from what the swap of (1,2), (2,2) takes.
        static void Fight(int dungeon)
        {
            FightServer server = Bean<FightServer>.Instance;
            server.Exit();
            server.Start(new DataDungeon { dungeonId = dungeon, seed = 7 }, new DataFightTeam(), DataLocalFight.Type.Normal);
            // 42 letters fill 6 rows of 7, with row i/7 and column i%7. A letter's index in
            // "RGBYP" is the bit shift of its cell type, so 'B' becomes (CellType)(1 << 2) = 4.
            // 'X' becomes a bomb, and as the last letter, i = 41, it lands at row 5, column 6.
            string rows = "GGBYPRGYYPRGBYGRYBYPRGBYPRGBYPRGBYPRGBYPRX";
            for (int i = 0; i < 42; i++)
            {
                server.Game.BoardMan.Set(i / 7, i % 7, rows[i] == 'X' ? CellType.CELL_TYPE_BOMB_ANY : (CellType)(1 << "RGBYP".IndexOf(rows[i])), CellState.CELL_STATE_NORMAL);
            }
            server.DoAction(new DataFightLogActionMoveCell { row1 = 1, col1 = 2, row2 = 2, col2 = 2 });
        }

        [Fact]
        public void SpecialCellTriggersOutsideIgnoredDungeons()
        {
            Begin(Row(1, T.TUTORIAL_TYPE_SPECIAL_CELL_TYPE, G.TUTORIAL_TRIGGER_SPECIAL_CELL_TYPE, (int)CellType.CELL_TYPE_BOMB_ANY));
            Co.Start(Bean<UISceneMan>.Instance.LoadIfNeed(Bean<SceneFight>.Instance));
            Fight(1);
            // As asserted, dungeon 1 does not start the special-cell tutorial, while dungeon 2
            // does.
            Assert.False(Man.IsTutorialStopEscape());
            Fight(2);
            Assert.True(Man.IsTutorialStopEscape());
            // No tutorial settings: no tutorial, no fault.
            Break();
            Config.tutorialconst = null;
            Fight(2);
            Assert.False(Man.IsTutorialStopEscape());
        }

        [Fact]
        public void UpgradeLevelsACardUpInCardView()
        {
            DataNet net = Begin(Row(1, T.TUTORIAL_TYPE_UPGRADE, G.TUTORIAL_TRIGGER_AFTER_DUNGEON, 1));
            net.role.money = 1000;
            net.role.level = 1;
            // Money 1000, level 1, and two cards: serial 5 with id 2 and serial 9 with id 1. Team
            // slot 0 holds serial 5.
            net.card.cards[5] = new DataCard { serial = 5, id = 2, lv = 1 };
            net.card.cards[9] = new DataCard { serial = 9, id = 1, lv = 1 };
            net.team.SetMember(0, 5);
            Menu();
            Man.TriggerAfterDungeonTutorial(1);
            Next("upgrade.1");
            Next("upgrade.2");
            Next("upgrade.4");
            // The card of the configured id before the leader.
            Assert.True(Shows(M + "CardView/Name", "Ember Fox (2 stars)") && Played(1));
            Assert.True(Shows(M + "CardView/Level", "Lv.2 (1 level ups not saved yet)"));
            // Not committed into a later test.
            ((CommandCardViewAndCultivate)GameObject.Find(M + "CardView").GetComponent<GUICardViewAndCultivate>().Command).ResetSimulateData();
            GameObject.Find("SceneMainMenu/Back").SendMessage("OnClick");
            Ended();
        }
    }
}

/*
 * Drives a local fight through the shared FightServer without a network. The tests check board
 * moves, cascades, damage, falling cells, stars, skills, hints, monster attacks, the move between
 * battles, restoring from a save, and replay. Begin resets the save and audio, ends any fight
 * still running, and starts the given dungeon with level-1 cards of the given ids and seed 7.
 * Dispose ends the fight after each test. SetBoard writes a fixed board with no run ready and
 * collects the fight's float-info lines. Actions are log items passed to DoAction, or tested first
 * with CheckAction, and tests then inspect the log, checksums, statistics and monster state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class FightEngineTests : IDisposable
    {
        /// <summary>
        /// Shared singleton, so each test must end its fight; Begin and Dispose both do.
        /// </summary>
        static readonly FightServer Server = Bean<FightServer>.Instance;

        // No fight is left to the next test.
        public void Dispose()
        {
            Server.Exit();
        }

        // A normal fight without a server, of the cards by id.
        static FightGame Begin(int dungeon, params int[] cards)
        {
            NetworkTests.UseTempSave();
            Bean<AudioTrackPlayer>.Instance.Init();
            Server.Exit();
            var team = new DataFightTeam { cards = cards.Select(id => new DataCard { id = id, lv = 1 }).ToList() };
            // The fixed seed makes each test's drops the same on every run.
            Server.Start(new DataDungeon { dungeonId = dungeon, seed = 7 }, team, DataLocalFight.Type.Normal);
            return Server.Game;
        }

        // No runs; swapping (1,2) with (2,2) makes Y Y Y in row 1, whose fall makes G G G in
        // column 0. The lines the fight shows then.
        static List<string> SetBoard(FightGame game)
        {
            // Rows from 0 upward; each letter becomes CellType 1 << its index in RGBYP, so R=1,
            // G=2, B=4, Y=8, P=16.
            string[] rows = { "GGBYPRG", "YYPRGBY", "GRYBYPR", "GBYPRGB", "YPRGBYP", "RGBYPRG" };
            for (int r = 0; r < 6; r++)
            {
                for (int c = 0; c < 7; c++)
                {
                    game.BoardMan.Set(r, c, (CellType)(1 << "RGBYP".IndexOf(rows[r][c])), CellState.CELL_STATE_NORMAL);
                }
            }
            // The board must hold no run before any move, so every removal comes from the swap.
            Assert.False(BoardScanner.CheckBoardRemovable(game.BoardMan.board));
            var lines = new List<string>();
            // The subscription stays for the rest of the fight, so the list keeps filling as later
            // actions run.
            game.Coordinator.OnFloatInfo += lines.Add;
            return lines;
        }

        static DataFightLogItem Move(int r1, int c1, int r2, int c2)
        {
            return new DataFightLogActionMoveCell { row1 = r1, col1 = c1, row2 = r2, col2 = c2 };
        }

        static DataFightLogItem Best()
        {
            // Turns the hint's cell pair into a move log item.
            DataCellPosPair p = Server.FindBestMove();
            return Move(p.Pos1.Row, p.Pos1.Col, p.Pos2.Row, p.Pos2.Col);
        }

        [Fact]
        public void MoveRemovesTheRunCascadesHitsTheMonsterAndIsLogged()
        {
            FightGame game = Begin(1, 4, 5);
            List<string> info = SetBoard(game);
            // Makes cell (1,1) a yellow with the ×3 effect, which the damage below counts.
            game.BoardMan.Set(1, 1, CellType.CELL_TYPE_YELLOW, CellState.CELL_STATE_EFFECT_X3);
            Server.DoAction(Move(1, 2, 2, 2));
            // Sun Lion's 140 for five cells (one of them ×3) less the slime's defence 10 takes all
            // its 200 hp; the fall's greens feed no card.
            Assert.Equal("Combo 1: 3 cells, 200 damage, 0 healed", info[0]);
            Assert.StartsWith("Combo 2: 3 cells, 0 damage", info[1]);
            Assert.True(game.DungeonMan.state.battle.monsters[0].hp <= 70);
            DataFightLog log = Server.GetFight().log;
            // Only the move is logged, and checksums[1] matches the live state after it.
            Assert.IsType<DataFightLogActionMoveCell>(Assert.Single(log.actions));
            Assert.Equal(2, log.checksums.Count);
            Assert.True(DataFightStateCheckSum.IsSame(log.checksums[1], Server.GetCheckSum()));
            // A far swap is refused by CheckAction; DoAction with a same-cell move throws, and the
            // log still holds one action afterwards.
            Assert.Equal(Result.MoveFail_NotSwapable, Server.CheckAction(Move(0, 0, 2, 2)));
            Assert.Throws<DravonixException>(() => Server.DoAction(Move(0, 0, 0, 0)));
            Assert.Single(log.actions);
        }

        [Fact]
        public void CellsFallAsFarAsTheCellsRemovedBelowThemAndNewOnesDropFromAbove()
        {
            FightGame game = Begin(1, 4, 5);
            SetBoard(game);
            // A real GUIBoard is built and shown from the board before the move, so Animate starts
            // from the old positions.
            GUIBoard board = new GameObject("Board").AddComponent<GUIBoard>();
            board.Build();
            board.Refresh(game.BoardMan.board);
            var move = (DataFightLogActionMoveCell)Move(1, 2, 2, 2);
            Server.DoAction(move);
            board.Animate(game.BoardMan.falls, move);
            // Row 1's yellows go, then column 0's greens: its yellow falls from row 4 to row 0.
            Assert.Equal(board.CalcCellPos(4, 0), (Vector2)board.GetCell(0, 0).mTrans.localPosition);
            // Column 1 lost only its row-1 cell, so each cell from row 1 up starts one row higher;
            // the new top cell starts from row 6, above the board.
            for (int row = 1; row < 6; row++)
            {
                Assert.Equal(board.CalcCellPos(row + 1, 1), (Vector2)board.GetCell(row, 1).mTrans.localPosition);
            }
            // Cells below a gap, and cells in untouched columns, stay where they were.
            Assert.Equal(board.CalcCellPos(0, 1), (Vector2)board.GetCell(0, 1).mTrans.localPosition);
            Assert.Equal(board.CalcCellPos(5, 6), (Vector2)board.GetCell(5, 6).mTrans.localPosition);
        }

        [Fact]
        public void StarsCountTheFightAndAWinRecordsThem()
        {
            FightGame game = Begin(1, 4, 5);
            SetBoard(game);
            Server.DoAction(Move(1, 2, 2, 2));
            DataFightStatistics stats = game.StarMan.statistics;
            // The statistics object is the one held by the saved local fight, not a copy.
            Assert.Same(stats, Bean<GameData>.Instance.localfight.statistics);
            Assert.True(stats.removeCells[CellType.CELL_TYPE_YELLOW] >= 3 && stats.removeCells[CellType.CELL_TYPE_GREEN] >= 3);
            ConfDungeon conf = game.DungeonMan.GetDungeonConf();
            Assert.Equal("Win the fight", game.StarMan.GetStarTip(conf, 0));
            // The tip fills in the live round count; one move makes round 1.
            Assert.Equal("Win in at most 20 rounds (now 1)", game.StarMan.GetStarTip(conf, 1));
            Server.DoAction(new DataFightLogActionKillMonsters());
            Assert.True(Server.GetFight().IsSuccess());
            Assert.Equal(400, stats.totalDamage);
            Assert.Equal((DungeonStatus)7, Server.GetFight().log.result.status);
            // Once the fight is over, even a revive is refused as fight over.
            Assert.Equal(Result.ActionFail_FightOver, Server.CheckAction(new DataFightLogActionRevive()));
        }

        [Fact]
        public void SkillsCastWhenReadyAndSayWhyNot()
        {
            FightGame game = Begin(1, 4, 5, 3);
            var skills = game.SkillMan;
            var player = game.PlayerMan.player;
            // At the start card 0 is still waiting on its cooldown, and slot 9 has no skill.
            Assert.Equal(Result.CastFail_WaitCd, skills.CanCastSkill(0));
            Assert.Equal(Result.CastFail_NoSkill, skills.CanCastSkill(9));
            player.cardList.ForEach(c => c.cd = 0);
            // Card 1 heals, as shown below, so at full hp its ready skill would have no effect.
            Assert.Equal(Result.CastFail_Ready_NoEffect, skills.CanCastSkill(1));
            // Card 0's skill kills the first monster and puts the card back on cooldown.
            Server.DoAction(new DataFightLogActionCastSkill { cardIndex = 0, skillPos = DataCellPos.Invalid });
            Assert.True(game.DungeonMan.state.battle.monsters[0].IsDead);
            Assert.Equal(Result.CastFail_WaitCd, skills.CanCastSkill(0));
            player.hp -= 300;
            Server.DoAction(new DataFightLogActionCastSkill { cardIndex = 1, skillPos = DataCellPos.Invalid });
            Assert.Equal(player.hpMax, player.hp);
            // A castCount of 2 uses up card 2's casts.
            player.cardList[2].castCount = 2;
            Assert.Equal(Result.CastFail_CountEmpty, skills.CanCastSkill(2));
            game.PlayerMan.GetPlayerPropertyChangeMap().switches.StopSkillCd = true;
            // Card 0 is on cooldown, yet it reports CdStopped rather than WaitCd, so the switch is
            // checked first.
            Assert.Equal(Result.CastFail_CdStopped, skills.CanCastSkill(0));
        }

        [Fact]
        public void HintIsASwapThatMakesARunOrNone()
        {
            FightGame game = Begin(1, 4);
            SetBoard(game);
            DataCellPosPair hint = Server.FindBestMove();
            // The hint must be a legal swap.
            Assert.Equal(BoardSwapState.Swapable, Server.CheckSwapable(hint.Pos1, hint.Pos2));
            // A board made entirely of iron has no swap that makes a run, so the hint is invalid.
            foreach (DataCellPos p in game.BoardMan.board)
            {
                game.BoardMan.Set(p.Row, p.Col, CellType.CELL_TYPE_IRON, CellState.CELL_STATE_NORMAL);
            }
            Assert.False(Server.FindBestMove().IsValid);
        }

        [Fact]
        public void MonstersAttackOnTheirCountAndTheDeadRevive()
        {
            FightGame game = Begin(1, 4, 5);
            // With 100000 hp the monsters cannot die, so only their attacks decide the outcome.
            game.DungeonMan.state.battle.monsters.ForEach(m => m.hp = m.hpMax = 100000);
            game.PlayerMan.player.hp = 40;
            Assert.Equal(Result.SelectFail_NoMonster, Server.CheckAction(new DataFightLogActionSelectTarget { targetPos = 5 }));
            Server.DoAction(Best());
            Server.DoAction(Best());
            // Two moves leave the player's 40 hp untouched; the attack comes on the third move and
            // kills.
            Assert.Equal(40, game.PlayerMan.player.hp);
            Server.DoAction(Best());
            Assert.Equal(0, game.PlayerMan.player.hp);
            Assert.False(Server.GetFight().log.result.win);
            // A dead player cannot move; a revive clears the result, restores full hp and counts
            // once.
            Assert.Equal(Result.ActionFail_PlayerDead, Server.CheckAction(Best()));
            Server.DoAction(new DataFightLogActionRevive());
            Assert.Equal(game.PlayerMan.player.hpMax, game.PlayerMan.player.hp);
            Assert.Null(Server.GetFight().log.result);
            Assert.Equal(1, game.StarMan.statistics.reviveCount);
            Assert.Equal(Result.ReviveFail_NotDead, Server.CheckAction(new DataFightLogActionRevive()));
        }

        [Fact]
        public void BattlesFollowOneAnotherAndDefenceLessensTheHit()
        {
            FightGame game = Begin(2, 4, 5);
            // Killing the monsters of battle 0 moves the fight to battle 1, which has a single
            // monster with id 102.
            Server.DoAction(new DataFightLogActionKillMonsters());
            Assert.Equal(1, Server.GetFight().battle);
            Assert.Equal(102, Assert.Single(game.DungeonMan.state.battle.monsters).id);
            List<string> info = SetBoard(game);
            Server.DoAction(Move(1, 2, 2, 2));
            // The same move deals 120 here, against this monster's defence, and the fight goes on.
            Assert.Equal("Combo 1: 3 cells, 120 damage, 0 healed", info[0]);
            Assert.Null(Server.GetFight().log.result);
        }

        [Fact]
        public void LogSurvivesTheSaveAndTakesTheFightUpWhereItWas()
        {
            Begin(1, 4, 5);
            Server.DoAction(Best());
            Server.DoAction(new DataFightLogActionSelectTarget { targetPos = 1 });
            Server.DoAction(Best());
            // Takes the checksum before the save is read back.
            DataFightStateCheckSum sum = Server.GetCheckSum();
            Bean<UserMan>.Instance.ReadData();
            DataLocalFight saved = Bean<GameData>.Instance.localfight;
            // Read back from the save, the action has the base DataFightLogItem type.
            Assert.Equal(typeof(DataFightLogItem), saved.log.actions[1].GetType());
            Server.Exit();
            // Restore turns that entry back into a SelectTarget, reaches the same checksum and
            // selects monster 1 again.
            Server.Restore(saved);
            Assert.IsType<DataFightLogActionSelectTarget>(saved.log.actions[1]);
            Assert.True(DataFightStateCheckSum.IsSame(sum, Server.GetCheckSum()));
            Assert.Equal(1, Server.GetSelectedMonster().index);
        }

        [Fact]
        public void ReplayPlaysTheSameAndATamperedLogIsCaught()
        {
            Begin(1, 4, 5);
            for (int i = 0; i < 4; i++)
            {
                Server.DoAction(Best());
            }
            DataFightReplay replay = Server.GetFight().SaveReplay();
            Server.Exit();
            Assert.Equal("Replay over", Play(replay));
            // The replayed checksums must equal the recorded ones, compared by their string form.
            Assert.Equal(replay.log.checksums.Select(c => c.ToString()), played.checksums.Select(c => c.ToString()));
            // Changing checksums[3] makes the replay stop with a desync after three actions have
            // been played.
            replay.log.checksums[3].playerHp++;
            Assert.Equal("Failed: ReplayInvalid_Desync", Play(replay));
            Assert.Equal(3, played.actions.Count);
        }

        /// <summary>
        /// The log of the last replay, set by Play for the asserts.
        /// </summary>
        static DataFightLog played;

        /// <summary>
        /// Returns the first log line that starts with Failed, or "Replay over" once the end box
        /// shows, or null if neither happens within 1000 ticks.
        /// </summary>
        static string Play(DataFightReplay replay)
        {
            string seen = null;
            Action<LogLine> listen = l => seen = l.msg.StartsWith("Failed") ? l.msg : seen;
            // Hides any leftover message boxes first, so the box found below belongs to this
            // replay.
            for (GameObject old; (old = GameObject.Find("MessageBox")) != null; old.SetActive(false)) { }
            LogMan.EventReceiveLog += listen;
            GameFight.BeginReplayFrom(replay, 0);
            for (int i = 0; i < 1000 && seen == null; i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
                GameObject box = GameObject.Find("MessageBox/Text");
                seen = box != null && box.GetComponent<UILabel>().text == "The replay is over." ? "Replay over" : seen;
            }
            LogMan.EventReceiveLog -= listen;
            played = Server.GetFight().log;
            // Closes the message box the replay left open.
            GameObject.Find("MessageBox/Ok").SendMessage("OnClick");
            return seen;
        }
    }
}

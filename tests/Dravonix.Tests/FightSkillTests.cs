/*
 * Drives the fight engine directly, with no screen and no network. Each test Begins a normal fight
 * on FightServer from a temporary save, with level-1 cards and seed 7, so boards and numbers
 * repeat from run to run. The coordinator's float-info lines are collected in info, and the
 * assertions read what happened from them. Player steps go through Server.CheckAction and DoAction
 * as logged actions, while monster actions are cast straight on the coordinator. Helpers lay a
 * board with no matches, count cells by type and state, and build cast and move actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Xunit;

namespace Dravonix.Tests
{
    public class FightSkillTests : IDisposable
    {
        static readonly FightServer Server = Bean<FightServer>.Instance;
        /// <summary>
        /// Belongs to one test, since xUnit makes a new instance for each test. Begin adds lines to
        /// it.
        /// </summary>
        List<string> info = new List<string>();

        public void Dispose()
        {
            // xUnit calls this after each test, so no fight is left on the shared FightServer.
            Server.Exit();
        }

        // A normal fight of the cards by id; its lines are kept in info.
        FightGame Begin(int dungeon, params int[] cards)
        {
            NetworkTests.UseTempSave();
            // Exits any running fight before starting another, because Start is given a new
            // dungeon each time.
            Server.Exit();
            // The ids become card indices 0, 1, 2 and so on, in order. The first card leads, as
            // TheLeadersSkillHoldsFromTheFightsStart shows.
            var team = new DataFightTeam { cards = cards.Select(id => new DataCard { id = id, lv = 1 }).ToList() };
            Server.Start(new DataDungeon { dungeonId = dungeon, seed = 7 }, team, DataLocalFight.Type.Normal);
            // Subscribed after Start, so lines produced while the fight starts are not collected.
            Server.Game.Coordinator.OnFloatInfo += info.Add;
            return Server.Game;
        }

        // A board with no runs and no life cells: colour (2 row + col) mod 5.
        static void Plain(FightGame game)
        {
            foreach (DataCellPos p in game.BoardMan.board)
            {
                // % binds tighter than <<, so the shift is (2·row + col) mod 5, which gives one of
                // five single-bit values. For example, (1,2) gives 4, so 1 << 4 = 16, and (2,3)
                // gives 7 mod 5 = 2, so 4. Neighbours in a row differ by 1 mod 5 and neighbours in
                // a column by 2 mod 5, so no two touching cells match.
                game.BoardMan.Set(p.Row, p.Col, (CellType)(1 << (2 * p.Row + p.Col) % 5), CellState.CELL_STATE_NORMAL);
            }
        }

        static int Count(FightGame game, CellType type, CellState state = CellState.CELL_STATE_ANY)
        {
            // Leaving the type as CELL_TYPE_ANY counts cells by state alone, and leaving the state
            // as CELL_STATE_ANY counts by type alone.
            return game.BoardMan.board.Filter(DataCellPosSet.All, type, state).Count;
        }

        /// <summary>
        /// The default position (-1,-1) is used for skills that take no cell. Rift and Transmute
        /// refuse it.
        /// </summary>
        static DataFightLogItem Cast(int card, int row = -1, int col = -1)
        {
            return new DataFightLogActionCastSkill { cardIndex = card, skillPos = new DataCellPos(row, col) };
        }

        static void Move()
        {
            // The engine's chosen swap is logged exactly like a player's move.
            DataCellPosPair p = Server.FindBestMove();
            Server.DoAction(new DataFightLogActionMoveCell { row1 = p.Pos1.Row, col1 = p.Pos1.Col, row2 = p.Pos2.Row, col2 = p.Pos2.Col });
        }

        static bool Cast(FightGame game, ConfMonsterAction action, DataMonster monster)
        {
            // Bypasses the action log. The bool is false when the action had nothing to act on, as
            // the second cleanse on a debuff-free imp shows.
            return game.Coordinator.Cast(action.Cast(monster));
        }

        [Fact]
        public void EachSkillKindCastsOnItsPartsOfTheFight()
        {
            // Dungeon 7 with cards 6 to 10 at indices 0 to 4, so card 6 leads.
            FightGame game = Begin(7, 6, 7, 8, 9, 10);
            DataFightPlayer player = game.PlayerMan.player;
            Plain(game);
            // Clears all cooldowns so every skill can be cast at once.
            player.cardList.ForEach(c => c.cd = 0);
            // Cleave: the red and yellow cards hit by 200% of their attack, 130% by the leader
            // skill, less the defence: 333 and 255.
            Server.DoAction(Cast(0));
            // 333 + 255 = 588, the two cards' damage summed into one line.
            Assert.Equal("The skill does 588 damage", info.Last());
            // Rift takes a cell, and removes its row and column.
            Assert.Equal(Result.CastFail_BadCellPos, Server.CheckAction(Cast(1)));
            Server.DoAction(Cast(1, 2, 3));
            Assert.Contains("12 cells change", info);
            // Transmute takes a coloured cell, and makes life cells round it, which are removed.
            game.DungeonMan.state.battle.monsters.ForEach(m => m.hp = m.hpMax = 100000);
            Plain(game);
            // A life cell is not a coloured cell, so Transmute refuses it.
            game.BoardMan.Set(0, 0, CellType.CELL_TYPE_LIFE, CellState.CELL_STATE_NORMAL);
            Assert.Equal(Result.CastFail_BadCellPos, Server.CheckAction(Cast(2, 0, 0)));
            Server.DoAction(Cast(2, 3, 3));
            Assert.Contains("9 cells change", info);
            // The life cells that Transmute makes are removed, so at least its nine show up in the
            // removal count.
            Assert.True(game.StarMan.statistics.removeCells[CellType.CELL_TYPE_LIFE] >= 9);
            // Plague on the target halves its defence.
            DataMonster target = game.DungeonMan.state.Target();
            Server.DoAction(Cast(3));
            Assert.Equal(1, Assert.Single(target.debuffList).id);
            Assert.Equal(50, target.propertyMap.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_PERCENTAGE));
            // Blood Pact: a tenth of the hp for Meteor Shower and, above half hp, three bombs.
            long hp = player.hp;
            int bombs = Count(game, CellType.CELL_TYPE_ANY, CellState.CELL_STATE_BOMB);
            Server.DoAction(Cast(4));
            // A tenth uses integer division. For example, hpMax 900 means the player loses 90.
            Assert.Equal(hp - player.hpMax / 10, player.hp);
            Assert.Contains(player.buffList, b => b.id == 2 && b.cardIndex == 4);
            Assert.Equal(bombs + 3, Count(game, CellType.CELL_TYPE_ANY, CellState.CELL_STATE_BOMB));
            // Right after the cast, the card's cooldown refuses a second one.
            Assert.Equal(Result.CastFail_WaitCd, Server.CheckAction(Cast(4)));
        }

        [Fact]
        public void AMoveThatClearsTheLastBattleWinsBeforeTheBuffsTick()
        {
            FightGame game = Begin(1, 1, 2);
            Plain(game);
            // Moving the red cell from (1,2) up to (0,2) completes a red run of three in row 0.
            foreach (DataCellPos p in new[] { new DataCellPos(0, 0), new DataCellPos(0, 1), new DataCellPos(1, 2) })
            {
                game.BoardMan.Set(p.Row, p.Col, CellType.CELL_TYPE_RED, CellState.CELL_STATE_NORMAL);
            }
            game.DungeonMan.state.battle.monsters[0].hp = 1;
            // The second monster is already dead, so the run that kills the first clears the last
            // battle.
            game.DungeonMan.state.battle.monsters[1].hp = 0;
            game.PlayerMan.AddBuff(10, -1);
            // At 1 hp and with buff 10 added, reaching Won shows the battle was settled before
            // that buff acted.
            game.PlayerMan.player.hp = 1;
            Server.DoAction(new DataFightLogActionMoveCell { row1 = 1, col1 = 2, row2 = 0, col2 = 2 });
            Assert.Equal(DataDungeonState.State.Won, game.DungeonMan.state.progress);
        }

        [Fact]
        public void BuffsAndDebuffsHoldForTheirRoundsAndChangeTheFight()
        {
            // Card 7 leads here, so the leader skill tested later for card 6 plays no part.
            FightGame game = Begin(7, 7, 8);
            PlayerPropertyChangeMap map = game.PlayerMan.GetPlayerPropertyChangeMap();
            DataMonster imp = game.DungeonMan.state.battle.monsters[0];
            // Buffs are added for unlimited rounds (-1). Their switches and maps show at once,
            // before any move.
            foreach (int buff in new[] { 10, 11, 12, 13, 14, 2 })
            {
                game.PlayerMan.AddBuff(buff, -1);
            }
            Assert.True(map.switches.DisableDrop && map.switches.StopSkillCd && map.switches.PreventDeath);
            Assert.Equal(0, map.transcolor.GetTranscolorBase(CellType.CELL_TYPE_YELLOW, CellType.CELL_TYPE_YELLOW));
            Assert.Equal(100, map.transcolor.GetTranscolorBase(CellType.CELL_TYPE_BLUE, CellType.CELL_TYPE_BLUE));
            Assert.Equal(-80, map.cellGenWeight.GetTypeWeight(CellType.CELL_TYPE_LIFE));
            game.DungeonMan.AddDebuff(imp, 1, 0);
            game.DungeonMan.AddDebuff(imp, 2, -1);
            game.DungeonMan.AddDebuff(imp, 3, -1);
            // At 5000 of 10000 the imp is at exactly half. 4% of 10000 is the 400 damage asserted
            // below.
            imp.hpMax = 10000;
            imp.hp = 5000;
            Move();
            // Venom, Frostbite, Meteor Shower act; drops are smothered, so removed cells leave holes.
            Assert.Contains("You lose 20 hp", info);
            Assert.True(Count(game, CellType.CELL_TYPE_EMPTY) > 0);
            Assert.Contains("Frostbite acts", info);
            Assert.Contains("Meteor Shower acts", info);
            // The plague hits 4% of the highest hp, the imp regenerates 40; at 50% or less it
            // takes 150% from purple.
            Assert.Contains("The skill does 400 damage", info);
            Assert.Contains("Bog Imp heals 40", info);
            Assert.Equal(150, imp.propertyMap.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_PURPLE));
            Assert.DoesNotContain("Bog Imp hits you for 30", info);
            Move();
            // Smother is over and the holes fill; the imp attacks, and frenzied each second round.
            Assert.Contains("Smother wears off", info);
            Assert.Equal(0, Count(game, CellType.CELL_TYPE_EMPTY));
            Assert.Equal(2, info.Count(l => l == "Bog Imp hits you for 30"));
            game.PlayerMan.Hurt(100000);
            // PreventDeath holds the player at 1 hp whatever the damage.
            Assert.Equal(1, game.PlayerMan.player.hp);
            Move();
            Assert.Contains("Meteor Shower wears off", info);
            Assert.False(map.switches.PreventDeath || map.switches.StopSkillCd);
            Assert.DoesNotContain(imp.debuffList, d => d.id == 2);
            game.PlayerMan.Hurt(100000);
            // With Meteor Shower gone, PreventDeath is off and the same damage now takes hp to 0.
            Assert.Equal(0, game.PlayerMan.player.hp);
        }

        [Fact]
        public void MonstersDoEachKindOfActionAndTheLogPlaysTheSame()
        {
            FightGame game = Begin(7, 6, 7, 8, 9, 10);
            DataFightPlayer player = game.PlayerMan.player;
            List<DataMonster> monsters = game.DungeonMan.state.battle.monsters;
            // Looks monster actions up by their config id.
            Func<int, ConfMonsterAction> action = id => Config.Get<ConfMonsterAction>(id);
            // The imp's policy: two cells locked at its first turn.
            Move();
            Assert.Equal(2, Count(game, CellType.CELL_TYPE_ANY, CellState.CELL_STATE_LOCKED));
            long hp = player.hp;
            // Casting action 1 returns true and costs the player 30 hp.
            Assert.True(Cast(game, action(1), monsters[0]));
            Assert.Equal(hp - 30, player.hp);
            // A buff given by a monster action carries cardIndex -1.
            Cast(game, action(3), monsters[0]);
            Assert.Contains(player.buffList, b => b.id == 10 && b.cardIndex == -1);
            Cast(game, action(8), monsters[0]);
            Assert.Empty(player.buffList);
            Cast(game, action(9), monsters[0]);
            Assert.Equal(2, Assert.Single(monsters[0].debuffList).id);
            Cast(game, action(11), monsters[0]);
            Assert.Empty(monsters[0].debuffList);
            Assert.False(Cast(game, action(11), monsters[0]));
            // Each monster is set 50 below max, so only a heal on every monster passes the check
            // below.
            monsters.ForEach(m => m.hp = m.hpMax - 50);
            Cast(game, action(12), monsters[0]);
            Assert.True(monsters.TrueForAll(m => m.hp == m.hpMax));
            Plain(game);
            Cast(game, action(14), monsters[0]);
            Assert.Equal(2, Count(game, CellType.CELL_TYPE_IRON));
            // The lord's turn: its attack; no frenzy before round 3; three life cells taken when
            // there are three and the player has 70% hp or less, unless the attack killed.
            player.hp = 1;
            foreach (int col in new[] { 0, 2, 4 })
            {
                game.BoardMan.Set(5, col, CellType.CELL_TYPE_LIFE, CellState.CELL_STATE_NORMAL);
            }
            Cast(game, action(20), monsters[0]);
            Assert.Equal(3, Count(game, CellType.CELL_TYPE_LIFE));
            player.hp = player.hpMax / 2;
            Cast(game, action(20), monsters[0]);
            Assert.Equal("3 cells change", info.Last());
            Assert.Empty(monsters[0].debuffList);
            Cast(game, action(17), monsters[0]);
            Assert.Equal("Bog Imp waits", info.Last());
            // The wisp attacks above half its hp, and below it blows up, hitting hard.
            hp = player.hp;
            Cast(game, action(18), monsters[1]);
            Assert.Equal(hp - 25, player.hp);
            // Hp 100 puts the wisp under half, so the same action now blows it up for 62 and kills
            // it.
            monsters[1].hp = 100;
            Cast(game, action(18), monsters[1]);
            Assert.Equal(hp - 25 - 62, player.hp);
            Assert.True(monsters[1].IsDead);
            Cast(game, action(19), monsters[0]);
            // Action 19 turns the imp into monster 205 with 4000 hp.
            Assert.Equal(205, monsters[0].id);
            Assert.Equal(4000, monsters[0].hp);
            Cast(game, action(13), monsters[0]);
            Assert.True(game.DungeonMan.state.battle.IsCleared());
            // Played from the log, the fight comes to the same state.
            game = Begin(8, 6, 7, 8, 9, 10);
            // At most 12 rounds, ending early once the fight is finished or the player is killed.
            for (int i = 0; i < 12 && !game.DungeonMan.IsFinishedOrKilled(); i++)
            {
                // Cards 1 and 2 need a cell, so they are skipped. FirstOrDefault yields 0 when
                // none is ready, which is why the cast is checked again before use.
                int ready = Enumerable.Range(0, 5).FirstOrDefault(c => c != 1 && c != 2 && Server.CanCastSkill(c) == Result.Success);
                if (Server.CanCastSkill(ready) == Result.Success)
                {
                    Server.DoAction(Cast(ready));
                }
                Move();
            }
            Assert.Contains("Curse Lord suffers Frenzy", info);
            DataFightStateCheckSum sum = Server.GetCheckSum();
            DataLocalFight fight = Server.GetFight();
            Server.Exit();
            // Restore rebuilds the fight from its log alone. Equal checksums show the log replays
            // to the same state.
            Server.Restore(fight);
            Assert.True(DataFightStateCheckSum.IsSame(sum, Server.GetCheckSum()));
        }

        [Fact]
        public void TheLeadersSkillHoldsFromTheFightsStart()
        {
            FightGame game = Begin(7, 6, 7);
            PlayerPropertyChangeMap map = game.PlayerMan.GetPlayerPropertyChangeMap();
            // Card 6 leads, so its banner is the only buff and belongs to card index 0.
            DataBuff banner = Assert.Single(game.PlayerMan.player.buffList);
            Assert.Equal(0, banner.cardIndex);
            // 420 + 330 = 750, and 120% of 750 is 900.
            Assert.Equal((420 + 330) * 120 / 100, game.PlayerMan.player.hpMax);
            Assert.Equal(130, map.attack.GetAtk(CellType.CELL_TYPE_BLUE));
            // Red damage of 100 lands as 80.
            Assert.Equal(80, game.PlayerMan.Hurt(100, CellType.CELL_TYPE_RED));
            Assert.Equal(50, map.transcolor.GetTranscolorBase(CellType.CELL_TYPE_LIFE, CellType.CELL_TYPE_RED));
            Assert.Equal(60, map.cellGenWeight.GetTypeWeight(CellType.CELL_TYPE_RED));
            Assert.Equal(1, map.cellStore.SizeAdded);
            Move();
            Move();
            Assert.DoesNotContain("Warlord's Banner acts", info);
            Move();
            Assert.Contains("Warlord's Banner acts", info);
            // The banner acts first on the third move, when its round count reaches 3.
            Assert.Equal(3, banner.round);
            // With card 7 first, card 6 is not the leader and no banner appears.
            Assert.Empty(Begin(7, 7, 6).PlayerMan.player.buffList);
        }
    }
}

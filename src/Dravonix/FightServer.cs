using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// The fight in progress: its record, which is the save's local fight, and whether it is the
    /// player's own fight, a replay or a simulation. The board engine plays the fight on that
    /// record; this class begins and ends fights and answers what the game asks about the one
    /// going on.
    /// </summary>
    public class FightServer : Bean<FightServer>
    {
        private DataLocalFight fight;
        private FightGame game;
        private DataLocalFight lastFight;
        private FightDebugReplayRecorder debugListener;
        // For the tutorials: the kinds of cell seen in the fight, the cards ready after the last action.
        private readonly HashSet<KeyValuePair<CellType, CellState>> seenCells = new HashSet<KeyValuePair<CellType, CellState>>();
        private int readySkills;

        /// <summary>
        /// The recorder hears of each fight that begins and ends, except simulations.
        /// </summary>
        public void InitDebugListener(FightDebugReplayRecorder listener)
        {
            debugListener = listener;
        }

        /// <summary>
        /// Begins a fight in the dungeon with the team. The helper friend is the one that the
        /// save's local fight, or the fight just ended, has for this same fight of the dungeon.
        /// </summary>
        public DataLocalFight Start(DataDungeon dungeon, DataFightTeam team, DataLocalFight.Type type)
        {
            var record = new DataLocalFight
            {
                dungeon = dungeon,
                team = team,
                type = type,
                friend = FindFriend(dungeon, Bean<GameData>.Instance.localfight) ?? FindFriend(dungeon, lastFight),
            };
            Restore(record);
            return record;
        }

        private static DataFriend FindFriend(DataDungeon dungeon, DataLocalFight other)
        {
            if (other == null || other.dungeon == null || other.dungeon.dungeonId != dungeon.dungeonId || other.dungeon.fightId != dungeon.fightId)
            {
                return null;
            }
            return other.friend;
        }

        /// <summary>
        /// Takes a fight up from its record, as the record has it: the engine plays the record's
        /// log again (FightGame). The record becomes the save's local fight, and a normal fight is
        /// written to the save at once.
        /// </summary>
        public void Restore(DataLocalFight record)
        {
            Global.Assert(!IsInFight(), "a fight is going on");
            Global.Assert(record.dungeon != null, "a fight without a dungeon");
            Bean<GameData>.Instance.localfight = record;
            game = new FightGame(record);
            fight = record;
            seenCells.Clear();
            readySkills = 0;
            if (record.type == DataLocalFight.Type.Normal)
            {
                Bean<UserMan>.Instance.WriteData();
            }
            if (debugListener != null && record.type != DataLocalFight.Type.LocaleSimulation)
            {
                debugListener.OnFightBegin(record);
            }
        }

        /// <summary>
        /// Does one player action of the fight going on: the engine plays it, and it goes into
        /// the fight's log, in order, with the fight's checksum after it; a normal fight is saved.
        /// An action that the fight does not allow now (CheckAction) throws DravonixException.
        /// </summary>
        public void DoAction(DataFightLogItem action)
        {
            Global.Assert(IsInFight(), "no fight is going on");
            Global.Assert(action != null);
            Result result = game.Check(action);
            if (result != Result.Success)
            {
                throw new DravonixException(result);
            }
            game.Apply(action);
            fight.log.actions.Add(action);
            fight.log.checksums.Add(game.GetCheckSum());
            if (fight.type == DataLocalFight.Type.Normal)
            {
                Bean<UserMan>.Instance.WriteData();
                TriggerTutorials();
            }
        }

        /// <summary>
        /// A kind of cell (type and state) new in the fight, or a skill just ready, may start a
        /// tutorial; with no tutorial settings the cells start none.
        /// </summary>
        private void TriggerTutorials()
        {
            foreach (DataCell cell in game.BoardMan.board.cells)
            {
                if (Config.tutorialconst != null && seenCells.Add(new KeyValuePair<CellType, CellState>(cell.type, cell.state)))
                {
                    FightTutorial.TriggerCellTutorial(cell);
                }
            }
            int ready = 0;
            for (int i = 0; i < game.PlayerMan.player.cardList.Count; i++)
            {
                ready |= game.SkillMan.CanCastSkill(i) == Result.Success ? 1 << i : 0;
            }
            if ((ready & ~readySkills) != 0)
            {
                FightTutorial.TriggerSkillTutorial();
            }
            readySkills = ready;
        }

        /// <summary>
        /// Whether the fight going on allows the action now: Success, or why not.
        /// </summary>
        public Result CheckAction(DataFightLogItem action)
        {
            return IsInFight() ? game.Check(action) : Result.ActionFail_FightOver;
        }

        /// <summary>
        /// Ends the fight going on, if any, and takes the fight out of the save, so it is not
        /// taken up again.
        /// </summary>
        public void Exit()
        {
            DataLocalFight saved = Bean<GameData>.Instance.localfight;
            DataLocalFight ended = fight ?? (saved.dungeon != null ? saved : null);
            fight = null;
            game = null;
            if (ended == null)
            {
                return;
            }
            lastFight = ended;
            Bean<GameData>.Instance.localfight = new DataLocalFight();
            Bean<UserMan>.Instance.WriteData();
            if (debugListener != null && ended.type != DataLocalFight.Type.LocaleSimulation)
            {
                debugListener.OnFightExit(ended);
            }
        }

        public bool IsInFight()
        {
            return fight != null;
        }

        /// <summary>
        /// Whether the fight going on is the player's own, not a replay or simulation.
        /// </summary>
        public bool IsInNormalFight()
        {
            return fight != null && fight.type == DataLocalFight.Type.Normal;
        }

        /// <summary>
        /// A normal fight can start again until it is won; a won fight goes on to its result.
        /// </summary>
        public bool CanRestart()
        {
            return IsInNormalFight() && !fight.IsSuccess();
        }

        /// <summary>
        /// The record of the fight going on, or null.
        /// </summary>
        public DataLocalFight GetFight()
        {
            return fight;
        }

        /// <summary>
        /// The engine of the fight going on, or null.
        /// </summary>
        public FightGame Game
        {
            get { return game; }
        }

        public bool IsInReplay()
        {
            return fight != null && fight.type == DataLocalFight.Type.Replay;
        }

        public int GetDungeonId()
        {
            return fight.dungeon.dungeonId;
        }

        public DataFightPlayer GetFightPlayer()
        {
            return game.PlayerMan.player;
        }

        public Result CanCastSkill(int cardIndex)
        {
            return game.SkillMan.CanCastSkill(cardIndex);
        }

        /// <summary>
        /// The fight's state now, or null with no fight.
        /// </summary>
        public DataFightStateCheckSum GetCheckSum()
        {
            return game != null ? game.GetCheckSum() : null;
        }

        public BoardSwapState CheckSwapable(DataCellPos pos1, DataCellPos pos2)
        {
            return BoardScanner.CheckSwapable(game.BoardMan.board, pos1.Row, pos1.Col, pos2.Row, pos2.Col);
        }

        /// <summary>
        /// The move that the simulation finds best; all -1 when the fight cannot move.
        /// </summary>
        public DataCellPosPair FindBestMove()
        {
            if (game == null || game.DungeonMan.IsFinishedOrKilled())
            {
                return new DataCellPosPair(-1, -1, -1, -1);
            }
            game.SimulationAI.Start();
            return game.SimulationAI.FindBestMove();
        }

        public bool CanSelectedMonster(int index)
        {
            return game != null && game.DungeonMan.state.CanSelect(index);
        }

        /// <summary>
        /// The selected monster while it lives, else null.
        /// </summary>
        public DataMonster GetSelectedMonster()
        {
            DataDungeonState state = game.DungeonMan.state;
            return state.CanSelect(state.selected) ? state.battle.GetMonster(state.selected) : null;
        }
    }

    public class FightMan : Bean<FightMan>
    {
        /// <summary>
        /// The team for a fight in the dungeon: copies of the cards of the role's team by slot
        /// (a slot whose card the role no longer has is empty), and the helper friend's card.
        /// Before the role is made (the first fight), the first starting team of role creation.
        /// </summary>
        public DataFightTeam CreateFightTeam(DataDungeon dungeon)
        {
            DataNet net = Bean<GameData>.Instance.net;
            var team = new DataFightTeam { teamindex = net.team.teamindex, partner = dungeon.partner };
            if (!Bean<UserMan>.Instance.HasRole())
            {
                foreach (ConfNewRoleTeam.Card c in Config.rolecreate.teams[0].cards)
                {
                    team.cards.Add(new DataCard(team.cards.Count + 1, c.id, c.level, 0, 0, 0, 0, 0, 0));
                }
                return team;
            }
            foreach (long serial in net.team.cards)
            {
                DataCard card;
                team.cards.Add(net.card.cards.TryGetValue(serial, out card)
                    ? new DataCard(card.serial, card.id, card.lv, card.exp_in_current_lv, card.card_evolve, card.card_equipe_slot1, card.card_equipe_slot2, card.card_equipe_slot3, card.card_equipe_slot4)
                    : null);
            }
            return team;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// A part of one fight's engine; each part reaches the others through the fight it is
    /// attached to.
    /// </summary>
    public class FightGameMan
    {
        private FightGame game;

        public void Attach(FightGame game)
        {
            this.game = game;
        }

        public PlayerMan PlayerMan
        {
            get { return game.PlayerMan; }
        }

        public BoardMan BoardMan
        {
            get { return game.BoardMan; }
        }

        public FightDungeonMan DungeonMan
        {
            get { return game.DungeonMan; }
        }

        public FightStarMan StarMan
        {
            get { return game.StarMan; }
        }

        public FightSkillMan SkillMan
        {
            get { return game.SkillMan; }
        }

        public Coordinator Coordinator
        {
            get { return game.Coordinator; }
        }

        public IRandomGenerator Random
        {
            get { return game.Random; }
        }

        protected FightGame Game
        {
            get { return game; }
        }
    }

    /// <summary>
    /// The player's side: the cards of the team and of the helper, the hp they share, and the
    /// modifiers on them.
    /// </summary>
    public class PlayerMan : FightGameMan
    {
        // Each step of a cascade after the first adds this percent to attacks and heals.
        private const long ComboPercent = 25;

        public DataFightPlayer player = new DataFightPlayer();
        private readonly PlayerPropertyChangeMap propertyMap = new PlayerPropertyChangeMap();

        public PlayerPropertyChangeMap GetPlayerPropertyChangeMap()
        {
            return propertyMap;
        }

        /// <summary>
        /// The team's cards by slot, then the helper's card. The leader's (the first card's)
        /// leader skill puts its buff on the player's side first. A card's atk, hp and heal grow
        /// by a tenth a level past the first, its hp by the hp modifier of its colour; the
        /// player's hp is all the cards' hp. Skills begin to charge.
        /// </summary>
        public void Init(DataFightTeam team)
        {
            ConfCard leader = team.cards.Count > 0 && team.cards[0] != null ? Config.Get<ConfCard>(team.cards[0].id, false) : null;
            if (leader != null && leader.LeaderSkill != null)
            {
                AddBuff(leader.LeaderSkill.buff_id, 0);
            }
            var cards = new List<DataCard>(team.cards);
            if (team.partner != null)
            {
                cards.Add(team.partner);
            }
            foreach (DataCard card in cards)
            {
                ConfCard conf = card != null ? Config.Get<ConfCard>(card.id, false) : null;
                DataFightCard fightCard = null;
                if (conf != null)
                {
                    fightCard = new DataFightCard { id = card.id, type = conf.type, atk = card.Atk, heal = card.Heal };
                    fightCard.hp = card.Hp * propertyMap.hp.GetHp(conf.type) / 100;
                    fightCard.cd = fightCard.CardSkill != null ? fightCard.CardSkill.cd : 0;
                    player.hpMax += fightCard.hp;
                }
                player.cardList.Add(fightCard);
            }
            player.hp = player.hpMax;
        }

        /// <summary>
        /// The card's attack for the cells removed in one step of a move: its atk for every three
        /// cells that feed its colour (by the transcolor table's percent), by the attack modifier
        /// of its colour and by the combo.
        /// </summary>
        public long CardAttack(DataFightCard card, Dictionary<CellType, int> removed, int combo)
        {
            long rate = 0;
            foreach (KeyValuePair<CellType, int> kv in removed)
            {
                rate += kv.Value * propertyMap.transcolor.GetTranscolorBase(kv.Key, card.Type);
            }
            return card.Atk * rate * propertyMap.attack.GetAtk(card.Type) * (100 + ComboPercent * (combo - 1)) / 3000000;
        }

        /// <summary>
        /// The heal of life cells removed in one step: the cards' heal (by the heal modifier of
        /// each card's colour) for every three cells, by the combo.
        /// </summary>
        public long LifeHeal(int cells, int combo)
        {
            long heal = 0;
            foreach (DataFightCard card in player.cardList)
            {
                heal += card != null ? card.Heal * propertyMap.heal.GetHeal(card.Type) / 100 : 0;
            }
            return heal * cells * (100 + ComboPercent * (combo - 1)) / 300;
        }

        /// <summary>
        /// Heals up to the highest hp; the hp gained.
        /// </summary>
        public long Heal(long value)
        {
            long before = player.hp;
            player.hp = Math.Min(player.hpMax, player.hp + Math.Max(value, 0));
            return player.hp - before;
        }

        /// <summary>
        /// Takes the damage, less the defence modifier against the colour; the hp stays at 1 or
        /// more while death is prevented. The hp lost.
        /// </summary>
        public long Hurt(long damage, CellType type = CellType.CELL_TYPE_NULL)
        {
            int def = propertyMap.def.GetDef(type);
            long before = player.hp;
            player.hp = Math.Max(propertyMap.switches.PreventDeath ? Math.Min(1, before) : 0, player.hp - (def > 0 ? damage * 100 / def : damage));
            return before - player.hp;
        }

        /// <summary>
        /// Puts the buff on, from the card in the slot (-1 for none): a buff held already begins
        /// again.
        /// </summary>
        public void AddBuff(int id, int cardIndex)
        {
            player.buffList.RemoveAll(b => b.id == id);
            player.buffList.Add(new DataBuff { id = id, cardIndex = cardIndex });
            Coordinator.ShowFloatInfo(Locale.L("fight.info.buff", Config.Get<ConfBuff>(id).name));
            RefreshProperty();
        }

        public void RemoveBuffs(Predicate<DataBuff> match)
        {
            player.buffList.FindAll(match).ForEach(b => Coordinator.ShowFloatInfo(Locale.L("fight.info.buff.end", b.Conf.name)));
            player.buffList.RemoveAll(match);
            RefreshProperty();
        }

        /// <summary>
        /// A round more for each buff: it casts each cooldown rounds, and goes when its rounds
        /// are over.
        /// </summary>
        public void TickBuffs()
        {
            FightDungeonMan.Tick(player.buffList, Coordinator, b => Config.Get<ConfBuffEffect>(b.Conf.effect).Cast(player.GetCard(b.cardIndex)));
            RefreshProperty();
        }

        /// <summary>
        /// The modifiers again from the buffs held, the change tracked: holes fill again when
        /// drops are no longer disabled, and runs that form are removed.
        /// </summary>
        public void RefreshProperty()
        {
            var tracker = new PlayerPropertyChangeTracker();
            tracker.Begin(propertyMap);
            propertyMap.Reset();
            foreach (DataBuff buff in player.buffList)
            {
                Config.Get<ConfBuffEffect>(buff.Conf.effect).Apply(propertyMap, Coordinator);
            }
            if ((tracker.End(propertyMap) & PlayerPropertyChangeTracker.Changed.DisableDrop) != 0 && !propertyMap.switches.DisableDrop)
            {
                Game.Resolve(DataCellPosSet.Empty, BoardMan.Collapse(DataCellPosSet.Empty));
            }
        }

        public void Revive()
        {
            player.hp = player.hpMax;
        }

        /// <summary>
        /// A move brings every skill a move nearer to ready, unless skill cooldowns are stopped.
        /// </summary>
        public void TickSkillCd()
        {
            if (SkillMan.IsSkillCdStopped())
            {
                return;
            }
            foreach (DataFightCard card in player.cardList)
            {
                if (card != null && card.cd > 0)
                {
                    card.cd--;
                }
            }
        }
    }

    /// <summary>
    /// The board: it fills from the fight's random, explodes special cells, and lets cells fall
    /// into the gaps of removed ones while new cells drop in from the top.
    /// </summary>
    public class BoardMan : FightGameMan
    {
        private static readonly CellType[] DropOrder =
        {
            CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN, CellType.CELL_TYPE_BLUE,
            CellType.CELL_TYPE_YELLOW, CellType.CELL_TYPE_PURPLE, CellType.CELL_TYPE_LIFE,
        };
        private static readonly CellState[] DropStates =
        {
            CellState.CELL_STATE_BOMB, CellState.CELL_STATE_CHAIN_BOLT, CellState.CELL_STATE_CROSS, CellState.CELL_STATE_EFFECT_X2,
            CellState.CELL_STATE_EFFECT_X3, CellState.CELL_STATE_EVIL, CellState.CELL_STATE_FREEZE, CellState.CELL_STATE_GOLD,
        };
        // The weight of each kind that drops, and of a normal cell among the states.
        private const int BaseWeight = 100;

        public DataBoard board = new DataBoard();
        // How many places the cell at each place fell in the action going on; a new cell falls
        // from above the board.
        public int[] falls = new int[DataCellPos.ROW_COUNT * DataCellPos.COL_COUNT];
        private CellType dropTypes = CellType.CELL_TYPE_ANY_6_COLOR;

        public void Init(ConfBoard conf)
        {
            if (conf != null)
            {
                dropTypes = conf.drop_types;
            }
            Fill();
        }

        /// <summary>
        /// Fills the board with new cells that make no run (as far as ten draws a cell allow),
        /// and again until some move makes a run.
        /// </summary>
        public void Fill()
        {
            do
            {
                foreach (DataCellPos pos in board)
                {
                    CellState state = CellState.CELL_STATE_NORMAL;
                    CellType type = CellType.CELL_TYPE_NULL;
                    for (int tries = 0; tries < 10 && (tries == 0 || MakesRun(pos, type)); tries++)
                    {
                        type = Drop(out state);
                    }
                    Set(pos.Row, pos.Col, type, state);
                    falls[pos.Row * board.ColCount + pos.Col] = board.RowCount;
                }
            }
            while (BoardScanner.NeedReset(board));
        }

        private bool MakesRun(DataCellPos pos, CellType type)
        {
            int r = pos.Row, c = pos.Col;
            return (c >= 2 && board.GetCell(r, c - 1).type == type && board.GetCell(r, c - 2).type == type)
                || (r >= 2 && board.GetCell(r - 1, c).type == type && board.GetCell(r - 2, c).type == type);
        }

        /// <summary>
        /// A new cell: a kind the board drops, each weighed as BaseWeight plus its drop weight
        /// modifier, in a state weighed the same way against a normal cell.
        /// </summary>
        private CellType Drop(out CellState state)
        {
            PropertyChangeCellGenWeight weights = PlayerMan.GetPlayerPropertyChangeMap().cellGenWeight;
            int total = 0;
            foreach (CellType t in DropOrder)
            {
                total += (dropTypes & t) != 0 ? Math.Max(BaseWeight + weights.GetTypeWeight(t), 0) : 0;
            }
            int roll = Random.RandomIntRange(0, total);
            CellType type = CellType.CELL_TYPE_NULL;
            foreach (CellType t in DropOrder)
            {
                roll -= (dropTypes & t) != 0 ? Math.Max(BaseWeight + weights.GetTypeWeight(t), 0) : 0;
                if (roll < 0)
                {
                    type = t;
                    break;
                }
            }
            state = CellState.CELL_STATE_NORMAL;
            int states = 0;
            foreach (CellState s in DropStates)
            {
                states += Math.Max(weights.GetStateWeight(type, s), 0);
            }
            if (states > 0)
            {
                roll = Random.RandomIntRange(0, BaseWeight + states) - BaseWeight;
                for (int i = 0; roll >= 0; i++)
                {
                    roll -= Math.Max(weights.GetStateWeight(type, DropStates[i]), 0);
                    state = DropStates[i];
                }
            }
            return type;
        }

        public void Set(int row, int col, CellType type, CellState state)
        {
            int i = row * board.ColCount + col;
            board.cells[i].type = type;
            board.cells[i].state = state;
        }

        /// <summary>
        /// The cells with those that their bombs (the cells all round) and crosses (the row and
        /// the column) take along, which can go off in turn.
        /// </summary>
        public DataCellPosSet Explode(DataCellPosSet cells)
        {
            DataCellPosSet fired = DataCellPosSet.Empty;
            while (cells != fired)
            {
                foreach (DataCellPos p in cells.Except(fired))
                {
                    fired = fired.Add(p);
                    CellState state = board.GetCell(p).state;
                    foreach (DataCellPos q in board)
                    {
                        bool bomb = state == CellState.CELL_STATE_BOMB && Math.Abs(q.Row - p.Row) <= 1 && Math.Abs(q.Col - p.Col) <= 1;
                        bool cross = state == CellState.CELL_STATE_CROSS && (q.Row == p.Row || q.Col == p.Col);
                        if (bomb || cross)
                        {
                            cells = cells.Add(q);
                        }
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Takes the cells away: column by column the cells above fall into the gaps and holes,
        /// and new cells drop in from the top, or holes while drops are disabled. The places
        /// whose cell moved or is new.
        /// </summary>
        public DataCellPosSet Collapse(DataCellPosSet removed)
        {
            DataCellPosSet moved = DataCellPosSet.Empty;
            bool drop = !PlayerMan.GetPlayerPropertyChangeMap().switches.DisableDrop;
            for (int col = 0; col < board.ColCount; col++)
            {
                int to = 0;
                for (int row = 0; row < board.RowCount; row++)
                {
                    if (removed.Contains(new DataCellPos(row, col)) || board.GetCell(row, col).type == CellType.CELL_TYPE_EMPTY)
                    {
                        continue;
                    }
                    if (to != row)
                    {
                        DataCell cell = board.GetCell(row, col);
                        Set(to, col, cell.type, cell.state);
                        falls[to * board.ColCount + col] = falls[row * board.ColCount + col] + row - to;
                        moved = moved.Add(to, col);
                    }
                    to++;
                }
                for (int fall = board.RowCount - to; to < board.RowCount; to++)
                {
                    CellState state = CellState.CELL_STATE_NORMAL;
                    CellType type = drop ? Drop(out state) : CellType.CELL_TYPE_EMPTY;
                    Set(to, col, type, state);
                    falls[to * board.ColCount + col] = fall;
                    moved = moved.Add(to, col);
                }
            }
            return moved;
        }
    }

    /// <summary>
    /// The dungeon's side: its battles one after another, the monsters of the one going on, and
    /// where the fight stands.
    /// </summary>
    public class FightDungeonMan : FightGameMan
    {
        public DataDungeon dungeon;
        public DataDungeonState state = new DataDungeonState();

        public void Init(DataDungeon dungeon)
        {
            this.dungeon = dungeon;
            StartBattle(0);
        }

        public ConfDungeon GetDungeonConf()
        {
            return dungeon.ConfDungeon;
        }

        /// <summary>
        /// Whether the fight is won, or waits for the dead player's revive.
        /// </summary>
        public bool IsFinishedOrKilled()
        {
            return state.progress != DataDungeonState.State.Fighting;
        }

        /// <summary>
        /// The battles that the server made for this fight, or the dungeon's when it made none.
        /// </summary>
        public int BattleCount
        {
            get { return dungeon.battles.Count > 0 ? dungeon.battles.Count : GetDungeonConf().battles.Length; }
        }

        public void StartBattle(int index)
        {
            int id = dungeon.battles.Count > 0 ? dungeon.battles[index].battleid : GetDungeonConf().battles[index];
            state.battleIndex = index;
            state.selected = -1;
            state.battle = new DataBattle { id = id };
            foreach (int monsterId in Config.Get<ConfBattle>(id).monsters)
            {
                ConfMonster conf = Config.Get<ConfMonster>(monsterId);
                state.battle.monsters.Add(new DataMonster
                {
                    index = state.battle.monsters.Count,
                    id = monsterId,
                    hp = conf.hp,
                    hpMax = conf.hp,
                    atk = conf.atk,
                    def = conf.def,
                    countdown = Math.Max(conf.cd, 1),
                });
            }
        }

        /// <summary>
        /// Puts the debuff on the monster, from the card in the slot (-1 for none): a debuff held
        /// already begins again.
        /// </summary>
        public void AddDebuff(DataMonster monster, int id, int cardIndex)
        {
            monster.debuffList.RemoveAll(d => d.id == id);
            monster.debuffList.Add(new DataDebuff { id = id, cardIndex = cardIndex });
            Coordinator.ShowFloatInfo(Locale.L("fight.info.debuff", Config.Get<ConfDebuff>(id).name, monster.Conf.name));
            RefreshProperty(monster);
        }

        public void RemoveDebuffs(DataMonster monster, Predicate<DataDebuff> match)
        {
            monster.debuffList.FindAll(match).ForEach(d => Coordinator.ShowFloatInfo(Locale.L("fight.info.buff.end", d.Conf.name)));
            monster.debuffList.RemoveAll(match);
            RefreshProperty(monster);
        }

        /// <summary>
        /// A round more for each of the monster's debuffs, as for buffs.
        /// </summary>
        public void TickDebuffs(DataMonster monster)
        {
            Tick(monster.debuffList, Coordinator, d => Config.Get<ConfDebuffEffect>(d.Conf.effect).Cast(monster, PlayerMan.player.GetCard(d.cardIndex)));
            RefreshProperty(monster);
        }

        /// <summary>
        /// The monster's modifiers again from its debuffs.
        /// </summary>
        public void RefreshProperty(DataMonster monster)
        {
            monster.propertyMap.ResetToDefault();
            foreach (DataDebuff debuff in monster.debuffList)
            {
                Config.Get<ConfDebuffEffect>(debuff.Conf.effect).Apply(monster.propertyMap, Coordinator, monster);
            }
        }

        /// <summary>
        /// A round more for each buff of the list: one casts each cooldown rounds of it, and goes
        /// when its rounds are over.
        /// </summary>
        public static void Tick<T>(List<T> buffs, Coordinator coordinator, Func<T, IEffectCastResult> cast) where T : DataBuff
        {
            foreach (T buff in buffs.ToArray())
            {
                ConfBuff conf = buff.Conf;
                buff.round++;
                if (conf.cooldown > 0 && buff.round % conf.cooldown == 0)
                {
                    coordinator.ShowFloatInfo(Locale.L("fight.info.buff.cast", conf.name));
                    coordinator.Cast(cast(buff));
                }
                if (conf.rounds > 0 && buff.round >= conf.rounds)
                {
                    coordinator.ShowFloatInfo(Locale.L("fight.info.buff.end", conf.name));
                    buffs.Remove(buff);
                }
            }
        }
    }

    /// <summary>
    /// Carries an effect's outcome to the parts of the fight that it touches, and tells the
    /// screen.
    /// </summary>
    public class Coordinator : FightGameMan
    {
        /// <summary>
        /// A line for the screen to show for a while.
        /// </summary>
        public event Action<string> OnFloatInfo;

        public void ShowFloatInfo(string text)
        {
            if (OnFloatInfo != null)
            {
                OnFloatInfo(text);
            }
        }

        /// <summary>
        /// Hurts the monster by the damage, at most its hp; the damage done, which counts for the
        /// stars.
        /// </summary>
        public long HurtMonster(DataMonster monster, long damage)
        {
            long done = Math.Min(monster.hp, Math.Max(damage, 0));
            monster.hp -= done;
            StarMan.OnMonsterHurted(done);
            return done;
        }

        public long HealPlayer(long heal)
        {
            return PlayerMan.Heal(heal);
        }

        /// <summary>
        /// The player takes the damage, less the defence against the colour; the hp lost.
        /// </summary>
        public long HurtPlayer(long damage, CellType type)
        {
            return PlayerMan.Hurt(damage, type);
        }

        /// <summary>
        /// Prepares the cast against the fight as it is, and does it if it has an effect.
        /// </summary>
        public bool Cast(IEffectCastResult result)
        {
            result.Prepare(Random, BoardMan.board, PlayerMan.player, DungeonMan.state, default(DataCell));
            if (result.HasEffect)
            {
                result.TakeEffect(this);
            }
            return result.HasEffect;
        }

        /// <summary>
        /// Removes the cells, or gives them the new type and state where given; removed by the
        /// player's side (hit) they hit as removed cells do, else they only make way for others.
        /// Runs that form are removed as in a cascade.
        /// </summary>
        public void EditCells(DataCellPosSet cells, bool remove, CellType newType, CellState newState, bool hit)
        {
            ShowFloatInfo(Locale.L("fight.info.cells", cells.Count));
            foreach (DataCellPos p in remove ? DataCellPosSet.Empty : cells)
            {
                DataCell cell = BoardMan.board.GetCell(p);
                BoardMan.Set(p.Row, p.Col, newType != CellType.CELL_TYPE_NULL ? newType : cell.type, newState != CellState.CELL_STATE_ANY ? newState : cell.state);
            }
            Game.Resolve(remove && hit ? cells : DataCellPosSet.Empty, remove && !hit ? BoardMan.Collapse(cells) : cells);
        }
    }

    /// <summary>
    /// The engine of one fight, deterministic for its dungeon's seed and its actions. A move
    /// swaps two cells; runs of three or more are removed (a four-run leaves a cross cell, a
    /// five-run a bomb of any colour, two crossing runs a bomb cell), the cells above fall, new
    /// ones drop from the fight's random, and again while runs form. The removed cells feed the
    /// cards' attacks on the target monster, less its defence, and life cells heal. Then the
    /// player's buffs tick, and each monster counts down and, when its count runs out, does the
    /// next action of its policy; its debuffs tick. A cleared battle gives way to
    /// the next, the last one cleared wins; the player's hp at 0 loses unless revived.
    /// </summary>
    public class FightGame
    {
        public readonly PlayerMan PlayerMan = new PlayerMan();
        public readonly BoardMan BoardMan = new BoardMan();
        public readonly FightDungeonMan DungeonMan = new FightDungeonMan();
        public readonly FightStarMan StarMan = new FightStarMan();
        public readonly FightSkillMan SkillMan = new FightSkillMan();
        public readonly FightSimulationAI SimulationAI = new FightSimulationAI();
        public readonly Coordinator Coordinator = new Coordinator();
        public readonly IRandomGenerator Random;
        private readonly GLibcRandomGen core = new GLibcRandomGen();
        private readonly DataLocalFight record;

        /// <summary>
        /// Begins the fight of the record, which must be the save's local fight: the random
        /// seeded with the dungeon's seed, the team, the first battle and a board. Then the
        /// record's log is played again, so the fight stands where the record left it; a state
        /// that differs from the log's checksum is logged, an action that cannot be played throws.
        /// </summary>
        public FightGame(DataLocalFight record)
        {
            this.record = record;
            core.SetSeed(record.dungeon.seed);
            Random = new RandomGenerator(core);
            foreach (FightGameMan man in new FightGameMan[] { PlayerMan, BoardMan, DungeonMan, StarMan, SkillMan, SimulationAI, Coordinator })
            {
                man.Attach(this);
            }
            PlayerMan.Init(record.team);
            StarMan.Start();
            DungeonMan.Init(record.dungeon);
            record.battle = 0;
            BoardMan.Init(Config.Get<ConfBoard>(DungeonMan.GetDungeonConf().board, false));
            DataFightLog log = record.log;
            log.result = null;
            log.TypeActions();
            if (log.checksums.Count == 0 && log.actions.Count == 0)
            {
                log.checksums.Add(GetCheckSum());
            }
            for (int i = 0; i < log.actions.Count; i++)
            {
                Result result = Check(log.actions[i]);
                if (result != Result.Success)
                {
                    throw new DravonixException(result);
                }
                Apply(log.actions[i]);
                if (!DataFightStateCheckSum.IsSame(log.checksums.GetItemEx(i + 1), GetCheckSum()))
                {
                    LogMan.Warning("FightGame: action {0} of the log plays to {1}, not {2}", i, GetCheckSum(), log.checksums[i + 1]);
                }
            }
        }

        /// <summary>
        /// Whether the action can be done now: Success, or why not.
        /// </summary>
        public Result Check(DataFightLogItem action)
        {
            if (action is DataFightLogActionCastSkill)
            {
                return SkillMan.CanCastSkill(action.cardIndex, ((DataFightLogActionCastSkill)action).skillPos);
            }
            DataDungeonState state = DungeonMan.state;
            if (state.progress == DataDungeonState.State.Won)
            {
                return Result.ActionFail_FightOver;
            }
            if (action is DataFightLogActionRevive)
            {
                return state.progress == DataDungeonState.State.PlayerDead ? Result.Success : Result.ReviveFail_NotDead;
            }
            if (state.progress == DataDungeonState.State.PlayerDead)
            {
                return Result.ActionFail_PlayerDead;
            }
            if (action is DataFightLogActionMoveCell)
            {
                BoardSwapState swap = BoardScanner.CheckSwapable(BoardMan.board, action.row1, action.col1, action.row2, action.col2);
                return swap == BoardSwapState.Swapable ? Result.Success : Result.MoveFail_NotSwapable;
            }
            if (action is DataFightLogActionSelectTarget)
            {
                return action.targetPos == -1 || state.CanSelect(action.targetPos) ? Result.Success : Result.SelectFail_NoMonster;
            }
            if (action is DataFightLogActionExplodeBombs || action is DataFightLogActionKillMonsters)
            {
                return Result.Success;
            }
            throw new NotSupportedException("fight action " + action.GetType().Name + " " + action.kind);
        }

        /// <summary>
        /// Does an action that Check allows.
        /// </summary>
        public void Apply(DataFightLogItem action)
        {
            DataDungeonState state = DungeonMan.state;
            Array.Clear(BoardMan.falls, 0, BoardMan.falls.Length);
            if (action is DataFightLogActionMoveCell)
            {
                Move(new DataCellPos(action.row1, action.col1), new DataCellPos(action.row2, action.col2));
            }
            else if (action is DataFightLogActionCastSkill)
            {
                SkillMan.CastSkill(action.cardIndex, ((DataFightLogActionCastSkill)action).skillPos);
                EndDamage();
            }
            else if (action is DataFightLogActionRevive)
            {
                PlayerMan.Revive();
                StarMan.OnRevive();
                state.progress = DataDungeonState.State.Fighting;
                record.log.result = null;
            }
            else if (action is DataFightLogActionSelectTarget)
            {
                state.selected = action.targetPos;
            }
            else if (action is DataFightLogActionExplodeBombs)
            {
                Resolve(BoardMan.board.Filter(DataCellPosSet.All, CellType.CELL_TYPE_ANY, CellState.CELL_STATE_BOMB), DataCellPosSet.Empty);
                EndDamage();
            }
            else if (action is DataFightLogActionKillMonsters)
            {
                foreach (DataMonster monster in state.battle.monsters)
                {
                    Coordinator.HurtMonster(monster, monster.hp);
                }
                EndDamage();
            }
        }

        private void Move(DataCellPos pos1, DataCellPos pos2)
        {
            DataBoard board = BoardMan.board;
            CellType bombColor = BoardCellBombAny.GetRemoveTypeOnSwap(board.GetCell(pos1), board.GetCell(pos2));
            board.SwapCells(pos1, pos2);
            StarMan.IncreaseRound();
            DataCellPosSet moved = DataCellPosSet.Empty.Add(pos1).Add(pos2);
            // A bomb swapped with a cell takes every cell of that cell's colour with it.
            Resolve(bombColor != CellType.CELL_TYPE_NULL ? board.Filter(DataCellPosSet.All, bombColor, CellState.CELL_STATE_ANY).Union(moved) : DataCellPosSet.Empty, moved);
            PlayerMan.TickSkillCd();
            // A move that clears the battle wins it before the round's buffs tick.
            if (!EndDamage())
            {
                PlayerMan.TickBuffs();
                if (!EndDamage())
                {
                    MonstersTurn();
                    EndDamage();
                }
            }
            if (BoardScanner.NeedReset(board))
            {
                BoardMan.Fill();
            }
        }

        /// <summary>
        /// Removes the first cells and the runs, step by step until the board has none: each
        /// step's cells, with what their bombs and crosses take, hit and heal; a four-run,
        /// five-run or cross leaves its special cell in place of one of its cells, and the rest
        /// fall.
        /// </summary>
        public void Resolve(DataCellPosSet first, DataCellPosSet moving)
        {
            DataBoard board = BoardMan.board;
            var tuples = new List<DataCellPosSet>();
            var styles = new List<BoardStyleRemove>();
            for (int combo = 1; ; combo++)
            {
                BoardScanner.GetAllJoinedTuple(board, tuples);
                DataCellPosSet removed = first;
                first = DataCellPosSet.Empty;
                foreach (DataCellPosSet tuple in tuples)
                {
                    removed = removed.Union(tuple);
                }
                if (removed.Count == 0)
                {
                    return;
                }
                BoardScanner.GetStyleRemove(board, tuples, styles);
                BoardScanner.CalculateStyleRemovePos(styles, Random, DataCellPos.Invalid, moving);
                removed = BoardMan.Explode(removed);
                StarMan.BeginCellRemoveStep();
                StarMan.RemoveCell(removed);
                StarMan.GetCellMoney(removed, board);
                Hit(removed, combo);
                foreach (BoardStyleRemove style in styles)
                {
                    CellType type = style.type == StyleJoinType.STYLE_JOIN5 ? CellType.CELL_TYPE_BOMB_ANY : style.color;
                    CellState state = style.type == StyleJoinType.STYLE_JOIN4 ? CellState.CELL_STATE_CROSS
                        : style.type == StyleJoinType.STYLE_CROSS ? CellState.CELL_STATE_BOMB : CellState.CELL_STATE_NORMAL;
                    BoardMan.Set(style.pos.Row, style.pos.Col, type, state);
                    removed = removed.Except(style.pos);
                }
                moving = BoardMan.Collapse(removed);
            }
        }

        /// <summary>
        /// The cards attack the target monster, one after another, each doing what its attack
        /// does to the monster (DamageFrom); the life cells heal. A ×2 or ×3 cell counts as two or
        /// three cells, and each colour removed counts the cell store's added size more.
        /// </summary>
        private void Hit(DataCellPosSet removed, int combo)
        {
            var counts = new Dictionary<CellType, int>();
            foreach (DataCellPos p in removed)
            {
                DataCell cell = BoardMan.board.GetCell(p);
                int count, times = cell.state == CellState.CELL_STATE_EFFECT_X2 ? 2 : cell.state == CellState.CELL_STATE_EFFECT_X3 ? 3 : 1;
                counts.TryGetValue(cell.type, out count);
                counts[cell.type] = count + times + (count == 0 ? PlayerMan.GetPlayerPropertyChangeMap().cellStore.SizeAdded : 0);
            }
            long damage = 0;
            foreach (DataFightCard card in PlayerMan.player.cardList)
            {
                long attack = card != null ? PlayerMan.CardAttack(card, counts, combo) : 0;
                DataMonster target = DungeonMan.state.Target();
                if (attack > 0 && target != null)
                {
                    damage += Coordinator.HurtMonster(target, target.DamageFrom(attack, card.Type));
                }
            }
            int life;
            counts.TryGetValue(CellType.CELL_TYPE_LIFE, out life);
            long healed = Coordinator.HealPlayer(PlayerMan.LifeHeal(life, combo));
            Coordinator.ShowFloatInfo(Locale.L("fight.info.step", combo, removed.Count, damage, healed));
        }

        /// <summary>
        /// After damage: at 0 hp the player is dead and the fight lost, until a revive; else a
        /// cleared battle gives way to the next, and the last one cleared wins. True if the
        /// player died or the battle was cleared.
        /// </summary>
        private bool EndDamage()
        {
            DataDungeonState state = DungeonMan.state;
            if (state.progress != DataDungeonState.State.Fighting)
            {
                return true;
            }
            if (PlayerMan.player.hp <= 0)
            {
                state.progress = DataDungeonState.State.PlayerDead;
                record.log.result = new DataFightResult { win = false, rounds = StarMan.Round() };
                return true;
            }
            if (!state.battle.IsCleared())
            {
                return false;
            }
            if (state.battleIndex + 1 < DungeonMan.BattleCount)
            {
                DungeonMan.StartBattle(state.battleIndex + 1);
                record.battle = state.battleIndex;
                Coordinator.ShowFloatInfo(Locale.L("fight.info.battle", record.battle + 1));
            }
            else
            {
                state.progress = DataDungeonState.State.Won;
                record.log.result = new DataFightResult { win = true, status = StarMan.GetStars(DungeonMan.GetDungeonConf()), rounds = StarMan.Round(), money = StarMan.statistics.money };
            }
            return true;
        }

        /// <summary>
        /// The monsters' turn: each monster alive has its debuffs tick, counts down a move, and
        /// does its next action when its count runs out, which starts again.
        /// </summary>
        private void MonstersTurn()
        {
            DataBattle battle = DungeonMan.state.battle;
            battle.round++;
            foreach (DataMonster monster in battle.monsters)
            {
                if (!monster.IsDead)
                {
                    DungeonMan.TickDebuffs(monster);
                }
                if (monster.IsDead || --monster.countdown > 0 || PlayerMan.player.hp <= 0)
                {
                    continue;
                }
                monster.countdown = Math.Max(monster.Conf.cd, 1);
                Coordinator.Cast(monster.Conf.GetAction(monster.action++).Cast(monster));
            }
        }

        public DataFightStateCheckSum GetCheckSum()
        {
            var sum = new DataFightStateCheckSum
            {
                round = StarMan.Round(),
                battle = DungeonMan.state.battleIndex,
                playerHp = PlayerMan.player.hp,
                seed = core.GetSeed(),
            };
            foreach (DataMonster monster in DungeonMan.state.battle.monsters)
            {
                sum.monsterHp += (monster.index + 1) * monster.hp;
            }
            foreach (DataCell cell in BoardMan.board.cells)
            {
                sum.board = sum.board * 31 + ((int)cell.type << 4 | (int)cell.state);
            }
            return sum;
        }
    }
}

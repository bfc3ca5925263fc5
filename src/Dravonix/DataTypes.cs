using System;
using System.Collections.Generic;
using LANRAREL.Realm.Data;

namespace Dravonix
{

    /// <summary>
    /// An attack on monsters, whose damage each monster takes within [min_damage, max_damage]
    /// (no upper limit when max_damage is 0).
    /// </summary>
    public class DataAttackMonsterParameter : DataAttackParameter
    {
        public long min_damage;
        public long max_damage;

        public long LimitDamageInParameterRange(long damage)
        {
            damage = Math.Max(damage, min_damage);
            return max_damage > 0 ? Math.Min(damage, max_damage) : damage;
        }
    }

    /// <summary>
    /// An attack: how its damage is reckoned from atk, and the cells it counts for
    /// SKILL_DAMAGE_TYPE_CELL_COUNT.
    /// </summary>
    public class DataAttackParameter
    {
        public SkillDamageType damage_type;
        public long atk;
        public CellType board_cell_type;
    }

    /// <summary>
    /// The cells of the type and state that an effect changes: count of them at random (all with
    /// 0), or those in range of the cell given. They are removed, or take new_type and new_state
    /// where set.
    /// </summary>
    public class DataBoardChangeParameter
    {
        public int count;
        public SkillEffectBoardSelectionRange range;
        public CellType cell_type = CellType.CELL_TYPE_ANY_6_COLOR;
        public CellState cell_state = CellState.CELL_STATE_ANY;
        public CellType new_type;
        public CellState new_state = CellState.CELL_STATE_ANY;

        public IEffectCastResult Cast(DataCellPos pos, bool remove, bool hit)
        {
            return new EffectCastResult((random, board, player, state) => Edit(random, board, pos, remove, hit));
        }

        public Action<Coordinator> Edit(IRandomGenerator random, DataBoard board, DataCellPos pos, bool remove, bool hit)
        {
            Func<DataCellPos, bool> filter = p =>
            {
                DataCell cell = board.GetCell(p);
                bool changes = remove || (new_type != CellType.CELL_TYPE_NULL && cell.type != new_type) || (new_state != CellState.CELL_STATE_ANY && cell.state != new_state);
                return changes && (!pos.IsValid || InRange(p, pos));
            };
            DataCellPosSet cells = SkillUtil.FindRandomCellList(random, board, pos.IsValid || count <= 0 ? board.RowCount * board.ColCount : count, cell_type, cell_state, filter);
            return cells.Count == 0 ? (Action<Coordinator>)null : c => c.EditCells(cells, remove, new_type, new_state, hit);
        }

        private bool InRange(DataCellPos p, DataCellPos pos)
        {
            switch (range)
            {
                case SkillEffectBoardSelectionRange.BOARD_SELECTION_RANGE_ROW: return p.Row == pos.Row;
                case SkillEffectBoardSelectionRange.BOARD_SELECTION_RANGE_COLUMN: return p.Col == pos.Col;
                case SkillEffectBoardSelectionRange.BOARD_SELECTION_RANGE_CROSS: return p.Row == pos.Row || p.Col == pos.Col;
                case SkillEffectBoardSelectionRange.BOARD_SELECTION_RANGE_AROUND: return Math.Abs(p.Row - pos.Row) <= 1 && Math.Abs(p.Col - pos.Col) <= 1;
                default: return p.Equals(pos);
            }
        }
    }

    /// <summary>
    /// One battle of a fight: its monsters by index.
    /// </summary>
    public class DataBattle
    {
        public int id;
        public List<DataMonster> monsters = new List<DataMonster>();
        /// <summary>
        /// The monsters' turns in the battle so far.
        /// </summary>
        public int round;

        public DataMonster GetMonster(int index)
        {
            return index >= 0 && index < monsters.Count ? monsters[index] : null;
        }

        public bool IsCleared()
        {
            return monsters.TrueForAll(m => m.IsDead);
        }
    }

    /// <summary>
    /// A buff on the player's side: from the card in the slot (-1 for none, as a monster's), held
    /// for round rounds so far.
    /// </summary>
    public class DataBuff
    {
        public int id;
        public int cardIndex;
        public int round;

        public virtual ConfBuff Conf
        {
            get { return Config.Get<ConfBuff>(id, false); }
        }
    }

    /// <summary>
    /// The gallery: each card id the role has (Got) or has had (Visible); a card never had is
    /// Invisible. And each gallery group whose award the role claimed.
    /// </summary>
    public class DataCardGallery
    {
        public enum CardGalleryAwardState
        {
            NotGot,
            Got,
        }

        public enum CardGalleryState
        {
            Invisible,
            Visible,
            Got,
        }

        public SerializableDictionary<int, CardGalleryState> cards = new SerializableDictionary<int, CardGalleryState>();
        public SerializableDictionary<int, CardGalleryAwardState> awards = new SerializableDictionary<int, CardGalleryAwardState>();

        public CardGalleryState GetState(int cardId)
        {
            CardGalleryState state;
            return cards.TryGetValue(cardId, out state) ? state : CardGalleryState.Invisible;
        }

        public CardGalleryAwardState GetAwardState(int groupId)
        {
            CardGalleryAwardState state;
            return awards.TryGetValue(groupId, out state) ? state : CardGalleryAwardState.NotGot;
        }

        public void SetAwardGot(int groupId)
        {
            awards[groupId] = CardGalleryAwardState.Got;
        }

        /// <summary>
        /// Takes the role's cards now: theirs are Got, a card it no longer has is Visible.
        /// </summary>
        public void Refresh(IEnumerable<DataCard> owned)
        {
            HashSet<int> ids = new HashSet<int>();
            foreach (DataCard card in owned)
            {
                ids.Add(card.id);
            }
            foreach (int id in new List<int>(cards.Keys))
            {
                if (!ids.Contains(id))
                {
                    cards[id] = CardGalleryState.Visible;
                }
            }
            foreach (int id in ids)
            {
                cards[id] = CardGalleryState.Got;
            }
        }
    }

    public class DataChapterAwardItem
    {
        public enum ChapterAwardType
        {
        }
    }

    public class DataChapterAwards
    {
    }

    /// <summary>
    /// A debuff on a monster, held the same way as a buff.
    /// </summary>
    public class DataDebuff : DataBuff
    {
        public override ConfBuff Conf
        {
            get { return Config.Get<ConfDebuff>(id, false); }
        }
    }

    public class DataDungeonActivities
    {
    }

    public class DataDungeonActivity
    {
        public enum ActivityType
        {
        }
    }

    /// <summary>
    /// The dungeons the role has cleared, each with the best stars got in it.
    /// </summary>
    public class DataDungeonHistory
    {
        public SerializableDictionary<int, DungeonStatus> dungeons = new SerializableDictionary<int, DungeonStatus>();

        public bool IsCleared(int dungeonId)
        {
            return dungeons.ContainsKey(dungeonId);
        }

        /// <summary>
        /// The stars got in the dungeon; none if it is not cleared.
        /// </summary>
        public DungeonStatus GetStars(int dungeonId)
        {
            DungeonStatus stars;
            return dungeons.TryGetValue(dungeonId, out stars) ? stars : DungeonStatus.DUNGEON_STATUS_NONE;
        }

        /// <summary>
        /// Records a clear; the stars of earlier clears stay.
        /// </summary>
        public void SetCleared(int dungeonId, DungeonStatus stars)
        {
            dungeons[dungeonId] = GetStars(dungeonId) | stars;
        }

        /// <summary>
        /// How many stars the status holds, one bit each.
        /// </summary>
        public static int CountStars(DungeonStatus stars)
        {
            return System.Numerics.BitOperations.PopCount((uint)stars);
        }
    }

    /// <summary>
    /// Where a fight stands: the battle going on, the monster the player aims at, and whether
    /// the fight goes on, waits for the dead player's revive, or is won.
    /// </summary>
    public class DataDungeonState
    {
        public enum State
        {
            Fighting,
            PlayerDead,
            Won,
        }

        public State progress;
        public int battleIndex;
        public DataBattle battle = new DataBattle();
        /// <summary>
        /// The monster selected as target, -1 for none.
        /// </summary>
        public int selected = -1;

        /// <summary>
        /// Whether the monster can be selected: it is in the battle and alive.
        /// </summary>
        public bool CanSelect(int index)
        {
            DataMonster monster = battle.GetMonster(index);
            return monster != null && !monster.IsDead;
        }

        /// <summary>
        /// The monster that attacks go to: the selected one while it lives, else the first one
        /// alive; null when all are dead.
        /// </summary>
        public DataMonster Target()
        {
            return CanSelect(selected) ? battle.GetMonster(selected) : battle.monsters.Find(m => !m.IsDead);
        }

        /// <summary>
        /// The living monsters: all of them, or only the one given (the target if none).
        /// </summary>
        public List<DataMonster> Targets(bool all, DataMonster only = null)
        {
            DataMonster target = only ?? Target();
            return battle.monsters.FindAll(m => !m.IsDead && (all || m == target));
        }
    }

    /// <summary>
    /// A fight kept for debugging because something was found wrong with it: who fought it,
    /// what was wrong, and its replay.
    /// </summary>
    public class DataFightDebugReplay
    {
        public enum Error
        {
            ClientValidation,
            ServerValidation,
        }

        public class Header
        {
            public long roleid;
            public int dungeonid;
            public int fightid;
            public DateTime time;
        }

        public Header header = new Header();
        /// <summary>
        /// One line for each fault: its Error kind and what was wrong.
        /// </summary>
        public List<string> errors = new List<string>();
        public DataFightReplay replay;
    }

    /// <summary>
    /// What the player did in a fight, and how it ended.
    /// </summary>
    public class DataFightLog
    {
        /// <summary>
        /// The player's actions in the order they were done.
        /// </summary>
        public List<DataFightLogItem> actions = new List<DataFightLogItem>();
        /// <summary>
        /// The fight's state when it began, then after each action: checksums[i + 1] follows
        /// actions[i].
        /// </summary>
        public List<DataFightStateCheckSum> checksums = new List<DataFightStateCheckSum>();
        /// <summary>
        /// How the fight ended; null while it goes on.
        /// </summary>
        public DataFightResult result;

        /// <summary>
        /// Makes each action read back from the save its own class again (DataFightLogItem.Typed).
        /// </summary>
        public void TypeActions()
        {
            for (int i = 0; i < actions.Count; i++)
            {
                actions[i] = actions[i].Typed();
            }
        }

        /// <summary>
        /// A copy that later actions do not change.
        /// </summary>
        public DataFightLog Clone()
        {
            return new DataFightLog
            {
                actions = new List<DataFightLogItem>(actions),
                checksums = new List<DataFightStateCheckSum>(checksums),
                result = result != null ? result.Clone() : null,
            };
        }

        public class EnvInfo
        {
        }
    }

    public class DataFightLogActionExplodeBombs : DataFightLogItem
    {
        public DataFightLogActionExplodeBombs()
        {
            kind = Kind.ExplodeBombs;
        }
    }

    public class DataFightLogActionKillMonsters : DataFightLogItem
    {
        public DataFightLogActionKillMonsters()
        {
            kind = Kind.KillMonsters;
        }
    }

    public class DataFightLogActionMoveCell : DataFightLogItem
    {
        public DataFightLogActionMoveCell()
        {
            kind = Kind.MoveCell;
        }
    }

    public class DataFightLogActionRevive : DataFightLogItem
    {
        public DataFightLogActionRevive()
        {
            kind = Kind.Revive;
        }
    }

    public class DataFightLogActionSelectTarget : DataFightLogItem
    {
        public DataFightLogActionSelectTarget()
        {
            kind = Kind.SelectTarget;
        }
    }

    /// <summary>
    /// How a fight ended, as the client reckons it and commits it.
    /// </summary>
    public class DataFightResult
    {
        public bool win;
        /// <summary>
        /// The stars the fight earned.
        /// </summary>
        public DungeonStatus status;
        public int rounds;
        /// <summary>
        /// The money of the gold cells that a won fight removed.
        /// </summary>
        public int money;

        public DataFightResult Clone()
        {
            return (DataFightResult)MemberwiseClone();
        }
    }

    /// <summary>
    /// A fight's state in a few numbers, so that a replay can be seen to play as the fight did.
    /// </summary>
    public class DataFightStateCheckSum
    {
        public int round;
        public int battle;
        public long playerHp;
        /// <summary>
        /// The monsters' hp, each weighted by its index + 1.
        /// </summary>
        public long monsterHp;
        /// <summary>
        /// A hash of the board's cells.
        /// </summary>
        public int board;
        public int seed;

        /// <summary>
        /// A missing record (null) leaves nothing to compare, so it is the same as any state.
        /// </summary>
        public static bool IsSame(DataFightStateCheckSum record, DataFightStateCheckSum state)
        {
            if (record == null || state == null)
            {
                return record == null;
            }
            return record.round == state.round && record.battle == state.battle && record.playerHp == state.playerHp
                && record.monsterHp == state.monsterHp && record.board == state.board && record.seed == state.seed;
        }

        public override string ToString()
        {
            return string.Format("round {0} battle {1} hp {2} monsters {3} board {4} seed {5}", round, battle, playerHp, monsterHp, board, seed);
        }
    }

    /// <summary>
    /// What happened in a fight, counted as it goes; the stars are reckoned from it.
    /// </summary>
    public class DataFightStatistics
    {
        public int rounds;
        public int cookRemoved;
        public long totalDamage;
        public int reviveCount;
        public int money;
        /// <summary>
        /// The cells removed, by kind.
        /// </summary>
        public SerializableDictionary<CellType, int> removeCells = new SerializableDictionary<CellType, int>();

        /// <summary>
        /// Counts a removed cell by its kind, whatever its state.
        /// </summary>
        public void AddRemoveCells(CellType type, CellState state)
        {
            int count;
            removeCells.TryGetValue(type, out count);
            removeCells[type] = count + 1;
        }

        public IEnumerable<KeyValuePair<CellType, int>> GetRemoveCellTypes()
        {
            return removeCells;
        }

        /// <summary>
        /// The stars of a won fight in the dungeon: the first for the win, the second and third
        /// for the dungeon's star requirements that the fight met.
        /// </summary>
        public DungeonStatus GetStars(ConfDungeon dungeon)
        {
            DungeonStatus stars = DungeonStatus.DUNGEON_STATUS_STAR_1;
            for (int i = 0; i < dungeon.stars.Length && i < 2; i++)
            {
                if (dungeon.stars[i] != 0 && Config.Get<ConfDungeonStarRequirement>(dungeon.stars[i]).IsMet(this))
                {
                    stars |= (DungeonStatus)((int)DungeonStatus.DUNGEON_STATUS_STAR_2 << i);
                }
            }
            return stars;
        }
    }

    /// <summary>
    /// The team of a fight: copies of the role's team cards when it began, and the helper
    /// friend's card.
    /// </summary>
    public class DataFightTeam
    {
        public int teamindex;
        /// <summary>
        /// The cards by slot; an empty slot is null.
        /// </summary>
        public List<DataCard> cards = new List<DataCard>();
        /// <summary>
        /// The helper friend's card, or null.
        /// </summary>
        public DataCard partner;
    }

    /// <summary>
    /// A fight as it can be played again: its dungeon, team and helper, and the player's
    /// actions.
    /// </summary>
    public class DataFightReplay
    {
        public DataDungeon dungeon;
        public DataFightTeam team;
        public DataFriend friend;
        public DataFightLog log;

        /// <summary>
        /// Asserts that the replay holds what playing it needs.
        /// </summary>
        public void AssetValid()
        {
            Global.Assert(dungeon != null, "replay without a dungeon");
            Global.Assert(team != null, "replay without a team");
            Global.Assert(log != null && log.actions != null, "replay without a log");
        }
    }

    public class DataFriendRecommand
    {
    }

    public class DataInviteCode
    {
    }

    public class DataLocal
    {
    }

    // What the server does not hold: the tutorial history once one is recorded, and the team
    // once changed here until a dungeon's entry tells the server; else null.
    public class DataLocalChange
    {
        public DataTutorialHistory tutorials;
        public DataRoleTeam team;
    }

    /// <summary>
    /// The fight in progress, kept in the save so an interrupted fight can be taken up again.
    /// </summary>
    public class DataLocalFight
    {
        /// <summary>
        /// The dungeon of the fight in progress, or null.
        /// </summary>
        public DataDungeon dungeon;
        public Type type;
        public DataFightTeam team;
        /// <summary>
        /// The helper friend who fights along, or null.
        /// </summary>
        public DataFriend friend;
        /// <summary>
        /// Which of the dungeon's battles is being fought, from 0.
        /// </summary>
        public int battle;
        public DataFightLog log = new DataFightLog();
        public DataFightStatistics statistics = new DataFightStatistics();

        /// <summary>
        /// A fight of the player's own (Normal), a replay of a fight, or one played from a
        /// fight's snapshot.
        /// </summary>
        public enum Type
        {
            Normal,
            Replay,
            LocaleSimulation,
        }

        /// <summary>
        /// Whether this is a normal fight that was going on, to be taken up again.
        /// </summary>
        public bool CanRestore()
        {
            return dungeon != null && type == Type.Normal;
        }

        /// <summary>
        /// Whether the fight has ended in a win.
        /// </summary>
        public bool IsSuccess()
        {
            return log != null && log.result != null && log.result.win;
        }

        /// <summary>
        /// The fight as a replay, with a copy of its log as it is now.
        /// </summary>
        public DataFightReplay SaveReplay()
        {
            return new DataFightReplay
            {
                dungeon = dungeon,
                team = team,
                friend = friend,
                log = log.Clone(),
            };
        }

        /// <summary>
        /// The stars the fight earned by its statistics; none unless it was won.
        /// </summary>
        public DungeonStatus CalcStars()
        {
            return IsSuccess() ? statistics.GetStars(dungeon.ConfDungeon) : DungeonStatus.DUNGEON_STATUS_NONE;
        }
    }

    public class DataLoginAddFriendPoint
    {
    }

    public class DataLoginAward
    {
        public enum LoginAwardType
        {
        }
    }

    public class DataLoginAwardDays
    {
    }

    public class DataLottery
    {
    }

    public class DataMail
    {
        public enum Type
        {
        }
    }

    public class DataMailSystem
    {
    }

    /// <summary>
    /// A monster in a battle: its index there, its config id and what it has left. It attacks
    /// when its countdown of moves runs out.
    /// </summary>
    public class DataMonster
    {
        public int index;
        public int id;
        public long hp;
        public long hpMax;
        public long atk;
        public long def;
        public int countdown;
        /// <summary>
        /// The number of its next action in its policy; its debuffs, and what they make of it.
        /// </summary>
        public int action;
        public List<DataDebuff> debuffList = new List<DataDebuff>();
        public MonsterPropertyChangeMap propertyMap = new MonsterPropertyChangeMap();

        public long Hp
        {
            get { return hp; }
        }

        public long HpMax
        {
            get { return hpMax; }
        }

        public bool IsDead
        {
            get { return hp <= 0; }
        }

        public ConfMonster Conf
        {
            get { return Config.Get<ConfMonster>(id, false); }
        }

        /// <summary>
        /// Its attack and defence with its modifiers.
        /// </summary>
        public long Attack
        {
            get { return atk * propertyMap.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE) / 100; }
        }

        public long Defence
        {
            get { return def * propertyMap.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_PERCENTAGE) / 100 + propertyMap.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST); }
        }

        /// <summary>
        /// The damage that an attack of a card of the colour does to it: the attack by its damage
        /// modifier for the colour, less its defence, but at least 1.
        /// </summary>
        public long DamageFrom(long attack, CellType type)
        {
            if ((type & CellType.CELL_TYPE_ANY_5_COLOR) != 0)
            {
                MonsterPropertyChangeType colour = MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_RED + System.Numerics.BitOperations.Log2((uint)type);
                attack = attack * propertyMap.GetProperty(colour) / 100;
            }
            return Math.Max(attack - Defence, 1);
        }
    }

    public class DataNewState
    {
    }

    public class DataRandomState
    {
    }

    public class DataRanking
    {
    }

    /// <summary>
    /// A role's place in a dungeon's ranking, by the fewest rounds of a win.
    /// </summary>
    public class DataRankingItem
    {
        public long roleid;
        public string rolename;
        public int level;
        /// <summary>
        /// The place from 1; 0 when there is none.
        /// </summary>
        public int rank;
        public int rounds;

        public DataRankingItem()
        {
        }

        public DataRankingItem(GRankItem item)
        {
            roleid = item.roleid;
            rolename = item.rolename;
            level = item.level;
            rank = item.rank;
            rounds = item.rounds;
        }
    }

    public class DataRankingItemTeam
    {
    }

    public class DataSerial
    {
    }

    public class DataServer
    {
    }

    public class DataSettings
    {
    }

    public class DataSignInDays
    {
    }

    public class DataSignItem
    {
        public enum SignAwardType
        {
        }
    }

    public class DataTask
    {
    }

    public class DataTaskItem
    {
        public enum TaskAwardType
        {
        }
    }

    public class DataTeamSystem
    {
    }

    public class DataTutorialHistory
    {
        public List<int> ids = new List<int>();

        public bool Contains(ConfTutorial tutorial)
        {
            return ids.Contains(tutorial.id);
        }

        public void Add(ConfTutorial tutorial)
        {
            ids.Add(tutorial.id);
        }

        public DataTutorialHistory Clone()
        {
            return new DataTutorialHistory { ids = new List<int>(ids) };
        }
    }

    public class DataVipItem
    {
        public enum VipAwardType
        {
        }
    }
}

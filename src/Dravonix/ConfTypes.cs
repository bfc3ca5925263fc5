using System;
using System.Collections.Generic;

namespace Dravonix
{
    // The config tables' row types, keyed by the column that Config's OData names.

    public class ConfAccess
    {
        public ModuleName module;
        public int dungeon_id;
    }

    public class ConfActivity
    {
        public int id;
        /// <summary>
        /// When the activity opens and closes, in server seconds; 0 for no bound.
        /// </summary>
        public long begin_time;
        public long end_time;
    }

    public class ConfActivityBattleDrop
    {
        public int id;
    }

    public class ConfActivityBattleGroupWeight
    {
        public int id;

        public class ConfActivityBattleGroup
        {
        }
    }

    /// <summary>
    /// An activity that opens a region of dungeons in one building of the activity map.
    /// </summary>
    public class ConfActivityDungeon : ConfActivity
    {
        public int region_id;
        /// <summary>
        /// The building: 0 alliance, 1 endless, 2 petchips, 3 puzzle.
        /// </summary>
        public int building;
    }

    /// <summary>
    /// What a lottery (id: its LotteryType) draws: each draw is one of the weights, picked with
    /// the chance of its weight.
    /// </summary>
    public class ConfActivityLotteryWeight
    {
        public int id;
        public LotteryWeight[] weights = new LotteryWeight[0];

        public enum LotteryItemBonusType
        {
            LOTTERY_ITEM_BONUS_CARD,
            LOTTERY_ITEM_BONUS_ITEM,
        }

        public class LotteryWeight
        {
            public LotteryItemBonusType bonus_type;
            /// <summary>
            /// The card id (at card_level) or the item id (count of it).
            /// </summary>
            public int bonusid;
            public int count;
            public int card_level;
            public int weight;
        }
    }

    /// <summary>
    /// A shop item that sells cash for real money: its price (in yuan), the cash it gives, and the
    /// product id and description that the payment SDK is given.
    /// </summary>
    public class ConfAddCash
    {
        public int id;
        public float price;
        public int cash;
        public string product;
        public string desc;
    }

    public class ConfAwardChapter
    {
        public int id;
    }

    public class ConfAwardDay
    {
        public int id;
    }

    public class ConfAwardSign
    {
        public int id;
    }

    public class ConfBattle
    {
        public int id;
        /// <summary>
        /// The monsters of the battle, by index.
        /// </summary>
        public int[] monsters = new int[0];

        public class RandMonster
        {
        }
    }

    public class ConfBattleGroup
    {
        public int id;

        public class WeightedBattle
        {
        }
    }

    public class ConfBoard
    {
        public int id;
        /// <summary>
        /// The kinds of cell that drop onto the board, each as likely.
        /// </summary>
        public CellType drop_types = CellType.CELL_TYPE_ANY_6_COLOR;
    }

    public class ConfBootUi
    {
    }

    /// <summary>
    /// A buff (or, as ConfDebuff, a debuff) held for rounds rounds (0: the whole fight): its
    /// effect's modifiers hold meanwhile, and it casts the effect each cooldown rounds (0: never).
    /// </summary>
    public class ConfBuff
    {
        public int id;
        public string name;
        public int cooldown;
        public int rounds;
        public int effect;
    }

    /// <summary>
    /// A buff's effect on the player's side: its modifiers (Apply), and its cast with the buff's
    /// card, null for a monster's buff (Cast).
    /// </summary>
    public class ConfBuffEffect
    {
        public int id;

        public virtual void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
        }

        public virtual IEffectCastResult Cast(DataFightCard card)
        {
            return new SkillCastResult();
        }
    }

    public class ConfBuffEffectAttack : ConfBuffEffect
    {
        public DataAttackMonsterParameter attack;
        public bool target_all;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return new SkillAttackResult(attack, target_all, card);
        }
    }

    public class ConfBuffEffectAttackPlayer : ConfBuffEffect
    {
        public DataAttackParameter attack;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return EffectCastResult.HurtPlayer(attack, card != null ? card.Atk : 0, CellType.CELL_TYPE_NULL, null);
        }
    }

    public class ConfBuffEffectBoardChangeCell : ConfBuffEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return cells.Cast(DataCellPos.Invalid, false, true);
        }
    }

    /// <summary>
    /// The cells in range of one selected at random change.
    /// </summary>
    public class ConfBuffEffectBoardChangeSelectedCell : ConfBuffEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return new EffectCastResult((random, board, player, state) =>
                cells.Edit(random, board, SkillUtil.FindRandomCellList(random, board, 1, cells.cell_type, cells.cell_state).First(), false, true));
        }
    }

    public class ConfBuffEffectBoardRemoveCell : ConfBuffEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return cells.Cast(DataCellPos.Invalid, true, true);
        }
    }

    public class ConfBuffEffectBoardSetCell : ConfBuffEffectBoardChangeCell
    {
    }

    /// <summary>
    /// Each colour removed in a step counts size cells more for the attacks.
    /// </summary>
    public class ConfBuffEffectChangeCellStore : ConfBuffEffect
    {
        public int size;

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.cellStore.AddSize(size);
        }
    }

    /// <summary>
    /// The weight added to the drop of new cells of the type, or of the type in the state.
    /// </summary>
    public class ConfBuffEffectChangeCellWeight : ConfBuffEffect
    {
        public CellType cell_type;
        public CellState cell_state = CellState.CELL_STATE_ANY;
        public int weight;

        public class TypeStateWeight
        {
        }

        public class TypeWeight
        {
        }

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            if (cell_state == CellState.CELL_STATE_ANY)
            {
                map.cellGenWeight.AddTypeWeight(cell_type, weight);
            }
            else
            {
                map.cellGenWeight.AddStateWeight(cell_type, cell_state, weight);
            }
        }
    }

    /// <summary>
    /// The attack, hp, defence or heal of the cards of the colours, by percent.
    /// </summary>
    public class ConfBuffEffectChangeProperty : ConfBuffEffect
    {
        public PropertyChangeType property;
        public CellType cell_type;
        public int value;

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            switch (property)
            {
                case PropertyChangeType.PROPERTY_CHANGE_ATK: map.attack.MultiplyAtk((int)cell_type, value); break;
                case PropertyChangeType.PROPERTY_CHANGE_HP: map.hp.MultiplyHp((int)cell_type, value); break;
                case PropertyChangeType.PROPERTY_CHANGE_DEF: map.def.MultiplyDef((int)cell_type, value); break;
                case PropertyChangeType.PROPERTY_CHANGE_HEAL: map.heal.MultiplyHeal((int)cell_type, value); break;
            }
        }
    }

    public class ConfBuffEffectCombineEffect : ConfBuffEffect
    {
        public EffectAndCondition[] effects = new EffectAndCondition[0];

        public class EffectAndCondition
        {
            public int effect;
            public ConfCondition condition;
        }

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            foreach (EffectAndCondition e in effects)
            {
                if (ConfCondition.Holds(e.condition, fight, null))
                {
                    Config.Get<ConfBuffEffect>(e.effect).Apply(map, fight);
                }
            }
        }

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return CombineResult.Of(effects, null, e => Config.Get<ConfBuffEffect>(e.effect).Cast(card), e => e.condition);
        }
    }

    public class ConfBuffEffectDisableAttack : ConfBuffEffect
    {
        public CellType cell_type;

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.transcolor.SetAttackEnabled((int)cell_type, false);
        }
    }

    /// <summary>
    /// No new cells drop: removed cells leave holes.
    /// </summary>
    public class ConfBuffEffectDisableDrop : ConfBuffEffect
    {
        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.switches.DisableDrop = true;
        }
    }

    public class ConfBuffEffectHealPlayer : ConfBuffEffect
    {
        public SkillHealType heal_type;
        public long value;
        public CellType heal_cell_type;

        public override IEffectCastResult Cast(DataFightCard card)
        {
            return EffectCastResult.HealPlayer(heal_type, value, heal_cell_type, card);
        }
    }

    public class ConfBuffEffectPreventDeath : ConfBuffEffect
    {
        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.switches.PreventDeath = true;
        }
    }

    public class ConfBuffEffectStopSkillCd : ConfBuffEffect
    {
        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.switches.StopSkillCd = true;
        }
    }

    /// <summary>
    /// Removed cells of remove_type feed the attacks of the cards of card_type at rate percent.
    /// </summary>
    public class ConfBuffEffectTranscolor : ConfBuffEffect
    {
        public CellType remove_type;
        public CellType card_type;
        public int rate;

        public override void Apply(PlayerPropertyChangeMap map, Coordinator fight)
        {
            map.transcolor.SetTranscolor((int)remove_type, (int)card_type, rate);
        }
    }

    public class ConfCard
    {
        public int id;
        public string name;
        /// <summary>
        /// "atlas/sprite".
        /// </summary>
        public string icon;
        public int star;
        /// <summary>
        /// The card's colour, and its attack, hp and heal at level 1; each grows by a tenth of
        /// it a level.
        /// </summary>
        public CellType type;
        public long atk;
        public long hp;
        public long heal;
        /// <summary>
        /// Its skill (ConfCardSkill), 0 for none.
        /// </summary>
        public int skill;
        /// <summary>
        /// The money each level up takes (ConfExpType), and the card's suite (ConfCardSuite).
        /// </summary>
        public int exp_type_id;
        public int suite;
        public int leader_skill;

        public ConfLeaderSkill LeaderSkill
        {
            get { return leader_skill != 0 ? Config.Get<ConfLeaderSkill>(leader_skill, false) : null; }
        }

        public string Name
        {
            get { return Locale.L(name); }
        }

        /// <summary>
        /// Its number in the gallery.
        /// </summary>
        public int card_number
        {
            get { return id; }
        }

        public CellType cell_type
        {
            get { return type; }
        }
    }

    public class ConfCardConst
    {
        /// <summary>
        /// The icon of an empty card cell, "atlas/sprite".
        /// </summary>
        public string default_card_null_icon;
        /// <summary>
        /// The icon of a card or group not yet shown, "atlas/sprite".
        /// </summary>
        public string default_atlas_and_sprite;
    }

    public class ConfCardEvolve
    {
        public int star;
    }

    public class ConfCardSkill
    {
        public int id;
        public string name;
        public int skill_effect;
        /// <summary>
        /// Moves before the skill is ready, at the fight's start and after each cast.
        /// </summary>
        public int cd;
        /// <summary>
        /// Casts in a fight, 0 for no limit.
        /// </summary>
        public int count;
        public int visual_effect;

        public ConfSkillEffect SkillEffect
        {
            get { return Config.Get<ConfSkillEffect>(skill_effect, false); }
        }

        public ConfVisualEffect VisualEffect
        {
            get { return visual_effect != 0 ? Config.Get<ConfVisualEffect>(visual_effect, false) : null; }
        }
    }

    public class ConfCardStandardGrow
    {
        public int id;
    }

    /// <summary>
    /// The cards of one kind and their soul stones: a drawn card of the suite, when the role
    /// already has one of the suite with as many stars or more, is thrown for soul_stone_count
    /// of the stone item.
    /// </summary>
    public class ConfCardSuite
    {
        public int id;
        public int soul_stone_item_id;
        public int soul_stone_count;
    }

    public class ConfCell
    {
    }

    public class ConfCellEffect
    {
    }

    public class ConfChapterConversation
    {
        public int id;
    }

    public class ConfClientNetworkConst
    {
    }

    public class ConfCombo
    {
    }

    /// <summary>
    /// A condition on the fight, met when its value (ConfConditionAll: when all its conditions
    /// are) is at least min and, unless max is 0, at most max. A row names its class.
    /// </summary>
    public abstract class ConfCondition
    {
        public long min;
        public long max;

        /// <summary>
        /// Whether the condition, if any, holds; ConfConditionHp is about the monster given, or
        /// the target.
        /// </summary>
        public static bool Holds(ConfCondition condition, DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return condition == null || condition.IsMet(player, board, state, monster ?? state.Target());
        }

        public static bool Holds(ConfCondition condition, Coordinator fight, DataMonster monster)
        {
            return Holds(condition, fight.PlayerMan.player, fight.BoardMan.board, fight.DungeonMan.state, monster);
        }

        public virtual bool IsMet(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            long value = Value(player, board, state, monster);
            return value >= min && (max <= 0 || value <= max);
        }

        protected abstract long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster);
    }

    public class ConfConditionAll : ConfCondition
    {
        public ConfCondition[] conditions = new ConfCondition[0];

        public override bool IsMet(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return System.Array.TrueForAll(conditions, c => c.IsMet(player, board, state, monster));
        }

        protected override long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return 0;
        }
    }

    public class ConfConditionCellCount : ConfCondition
    {
        public CellType cell_type;

        protected override long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return board.Filter(DataCellPosSet.All, cell_type, CellState.CELL_STATE_ANY).Count;
        }
    }

    public class ConfConditionHp : ConfCondition
    {
        protected override long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return monster != null && monster.hpMax > 0 ? monster.hp * 100 / monster.hpMax : 0;
        }
    }

    public class ConfConditionPlayerHp : ConfCondition
    {
        protected override long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return player.hpMax > 0 ? player.hp * 100 / player.hpMax : 0;
        }
    }

    public class ConfConditionRound : ConfCondition
    {
        protected override long Value(DataFightPlayer player, DataBoard board, DataDungeonState state, DataMonster monster)
        {
            return state.battle.round;
        }
    }

    /// <summary>
    /// What the binary config was exported from: the data's revision, and the checksum of the
    /// tables that decide fights.
    /// </summary>
    public class ConfConfigDataMD5
    {
        public string rev;
        public string gameLogic;
    }

    public class ConfDebuff : ConfBuff
    {
    }

    /// <summary>
    /// A debuff's effect on its monster: its modifiers (Apply), and its cast with the debuff's
    /// card, null for a monster's debuff (Cast).
    /// </summary>
    public class ConfDebuffEffect
    {
        public int id;

        public virtual void Apply(MonsterPropertyChangeMap map, Coordinator fight, DataMonster monster)
        {
        }

        public virtual IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return new SkillCastResult();
        }
    }

    public class ConfDebuffEffectAttackMonster : ConfDebuffEffect
    {
        public DataAttackMonsterParameter attack;

        public override IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return new SkillAttackResult(attack, false, card, monster);
        }
    }

    public class ConfDebuffEffectBoardSetCell : ConfDebuffEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return cells.Cast(DataCellPos.Invalid, false, true);
        }
    }

    public class ConfDebuffEffectChangeProperty : ConfDebuffEffect
    {
        public MonsterPropertyChangeType property;
        public int value;

        public override void Apply(MonsterPropertyChangeMap map, Coordinator fight, DataMonster monster)
        {
            map.ChangeProperty(property, value);
        }
    }

    public class ConfDebuffEffectCombineEffect : ConfDebuffEffect
    {
        public EffectAndCondition[] effects = new EffectAndCondition[0];

        public class EffectAndCondition
        {
            public int effect;
            public ConfCondition condition;
        }

        public override void Apply(MonsterPropertyChangeMap map, Coordinator fight, DataMonster monster)
        {
            foreach (EffectAndCondition e in effects)
            {
                if (ConfCondition.Holds(e.condition, fight, monster))
                {
                    Config.Get<ConfDebuffEffect>(e.effect).Apply(map, fight, monster);
                }
            }
        }

        public override IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return CombineResult.Of(effects, monster, e => Config.Get<ConfDebuffEffect>(e.effect).Cast(monster, card), e => e.condition);
        }
    }

    public class ConfDebuffEffectDoAction : ConfDebuffEffect
    {
        public int action;

        public override IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return Config.Get<ConfMonsterAction>(action).Cast(monster);
        }
    }

    public class ConfDebuffEffectHealMonster : ConfDebuffEffect
    {
        public SkillHealType heal_type;
        public long value;
        public CellType heal_cell_type;

        public override IEffectCastResult Cast(DataMonster monster, DataFightCard card)
        {
            return EffectCastResult.HealMonsters(heal_type, value, heal_cell_type, monster, false);
        }
    }

    public class ConfDropTable
    {
        public int id;

        public class Cell
        {
        }
    }

    public class ConfDungeon
    {
        public int id;
        /// <summary>
        /// The locale key of the name.
        /// </summary>
        public string name;
        /// <summary>
        /// "atlas/sprite".
        /// </summary>
        public string icon;
        public DungeonType dungeon_type;
        /// <summary>
        /// Stamina that entering the dungeon takes.
        /// </summary>
        public int sp_cost;
        /// <summary>
        /// The battles of the dungeon, in order.
        /// </summary>
        public int[] battles = new int[0];
        /// <summary>
        /// What each battle drops: drop_count of the item drop_item, none if 0.
        /// </summary>
        public int drop_item;
        public int drop_count;
        /// <summary>
        /// The money a win brings.
        /// </summary>
        public int award_money;
        /// <summary>
        /// The star requirements of the second and third stars, 0 for none; the first star is
        /// for clearing the dungeon.
        /// </summary>
        public int[] stars = new int[0];
        /// <summary>
        /// The board of its fights (ConfBoard), and the money each gold cell removed brings.
        /// </summary>
        public int board;
        public int cell_money;
        /// <summary>
        /// Whether no skill can be cast in its fights.
        /// </summary>
        public bool disable_skill;

        /// <summary>
        /// Whether this is the first dungeon, the one fought before the role is made.
        /// </summary>
        public bool WhereEverythingBegins
        {
            get { return id == Config.dungeonconst.dungeon_where_everything_begins; }
        }

        public class AwardFirst
        {
        }

        public class BattleWithFirstClearDrop
        {
        }

        public string Name
        {
            get { return Locale.L(name); }
        }

        public enum DungeonType
        {
            DUNGEON_TYPE_NORMAL,
            DUNGEON_TYPE_LITTLEBOSS,
            DUNGEON_TYPE_BIGBOSS,
            DUNGEON_TYPE_TUTORIAL,
        }

        public enum Mode
        {
        }

        public enum ScoreTarget
        {
        }

        public class TargetRemoveCook
        {
        }

        public class TargetTotalDamage
        {
        }
    }

    public class ConfDungeonBeginTip
    {
        public int id;
    }

    public class ConfDungeonConst
    {
        /// <summary>
        /// The dungeon fought before the role is made.
        /// </summary>
        public int dungeon_where_everything_begins;
    }

    public class ConfDungeonScene
    {
        public int id;
    }

    /// <summary>
    /// Met when all, or any, of other requirements are.
    /// </summary>
    public class ConfDungeonStarCombineRequirement : ConfDungeonStarRequirement
    {
        public enum CombineOp
        {
            COMBINE_AND,
            COMBINE_OR,
        }

        public CombineOp op;
        public int[] requirements = new int[0];

        public override bool IsMet(DataFightStatistics statistics)
        {
            foreach (int id in requirements)
            {
                bool met = Config.Get<ConfDungeonStarRequirement>(id).IsMet(statistics);
                if (met != (op == CombineOp.COMBINE_AND))
                {
                    return met;
                }
            }
            return op == CombineOp.COMBINE_AND;
        }

        public override string FormatTip(DataFightStatistics statistics)
        {
            string[] tips = System.Array.ConvertAll(requirements, id => Config.Get<ConfDungeonStarRequirement>(id).FormatTip(statistics));
            return string.Join(Locale.L(op == CombineOp.COMBINE_AND ? "fight.star.and" : "fight.star.or"), tips);
        }
    }

    /// <summary>
    /// Met when the fight dealt at least this much damage.
    /// </summary>
    public class ConfDungeonStarDamageRequirement : ConfDungeonStarRequirement
    {
        public long min_damage;

        public override bool IsMet(DataFightStatistics statistics)
        {
            return statistics.totalDamage >= min_damage;
        }

        public override string FormatTip(DataFightStatistics statistics)
        {
            return Locale.L("fight.star.damage", min_damage, statistics.totalDamage);
        }
    }

    /// <summary>
    /// Met when the fight removed at least count cells of the kinds in cell_type.
    /// </summary>
    public class ConfDungeonStarRemoveCountRequirement : ConfDungeonStarRequirement
    {
        public CellType cell_type;
        public int count;

        public override bool IsMet(DataFightStatistics statistics)
        {
            int removed = 0;
            foreach (System.Collections.Generic.KeyValuePair<CellType, int> kv in statistics.removeCells)
            {
                if ((kv.Key & cell_type) != 0)
                {
                    removed += kv.Value;
                }
            }
            return removed >= count;
        }

        public override string FormatTip(DataFightStatistics statistics)
        {
            int removed = 0;
            foreach (System.Collections.Generic.KeyValuePair<CellType, int> kv in statistics.removeCells)
            {
                removed += (kv.Key & cell_type) != 0 ? kv.Value : 0;
            }
            return Locale.L("fight.star.remove", count, cell_type, removed);
        }
    }

    /// <summary>
    /// A condition for a dungeon star, checked against the fight's statistics.
    /// </summary>
    public abstract class ConfDungeonStarRequirement
    {
        public int id;

        public abstract bool IsMet(DataFightStatistics statistics);

        /// <summary>
        /// The requirement as the player reads it, with how far the fight is.
        /// </summary>
        public abstract string FormatTip(DataFightStatistics statistics);
    }

    /// <summary>
    /// Met when the fight took at most this many rounds.
    /// </summary>
    public class ConfDungeonStarRoundRequirement : ConfDungeonStarRequirement
    {
        public int max_round;

        public override bool IsMet(DataFightStatistics statistics)
        {
            return statistics.rounds <= max_round;
        }

        public override string FormatTip(DataFightStatistics statistics)
        {
            return Locale.L("fight.star.round", max_round, statistics.rounds);
        }
    }

    public class ConfEffectBoard
    {
        public int id;
    }

    /// <summary>
    /// Switches of the server side.
    /// </summary>
    public class ConfEnv
    {
        /// <summary>
        /// Whether the shop sells cash.
        /// </summary>
        public bool enable_shopcash;
    }

    public class ConfEquipEvolve
    {
        public int id;
    }

    public class ConfEquipItem : ConfItem
    {
        /// <summary>
        /// What forging the item takes.
        /// </summary>
        public ForgeMaterial[] forge_materials = new ForgeMaterial[0];
        public int forge_money;
        /// <summary>
        /// The item it becomes when its card evolves, 0 if none, and the money that takes.
        /// </summary>
        public int evolve_to;
        public int evolve_money;

        public class ForgeMaterial
        {
            public int itemid;
            public int count;
        }

        public class Property
        {
        }
    }

    public class ConfEquipMaterialItem : ConfItem
    {
        public class ForgeMaterial
        {
        }

        public enum Type
        {
        }
    }

    public class ConfExpType
    {
        public int id;
        /// <summary>
        /// By level: the exp, paid in money, from that level to the next; a level past the last
        /// entry is the highest.
        /// </summary>
        public int[] level_exp_values = new int[0];
    }

    public class ConfFightAni
    {
    }

    public class ConfFightConst
    {
        public int revive_alternative_item_id;
        public int revive_alternative_item_cost_count;
    }

    // A conversation that a battle's begin plays: its sentences in order.
    public class ConfFightConversation
    {
        public int id;
        public FightConversationTrigger trigger_type;
        public int trigger_id;
        public bool repeat;
        public int[] sentences = new int[0];

        public enum FightConversationTrigger
        {
            FIGHT_CONVERSATION_TRIGGER_BATTLE_BEGIN,
        }
    }

    // A sentence: who says it on which side, and what (locale keys).
    public class ConfFightConversationSentence
    {
        public int id;
        public FightConversationPosition position;
        public string speaker;
        public string text;

        public enum FightConversationPosition
        {
            FIGHT_CONVERSATION_POSITION_LEFT,
            FIGHT_CONVERSATION_POSITION_RIGHT,
        }
    }

    public class ConfFightFaceToFaceAnim
    {
    }

    public class ConfGallery
    {
        public int id;
        /// <summary>
        /// Locale keys, and the group's icon ("atlas/sprite").
        /// </summary>
        public string name;
        public string desc;
        public string icon;
        /// <summary>
        /// The card ids of the group; owning them all earns the award once.
        /// </summary>
        public int[] members = new int[0];
        public int cash;
        public int money;
        public int friendpoint;
        /// <summary>
        /// An item (item_count of it) and a card (at card_level) in the award, 0 for none.
        /// </summary>
        public int item_id;
        public int item_count;
        public int card_id;
        public int card_level;
    }

    public class ConfGiftItem : ConfItem
    {
        public GiftType gift_item_type;
        public Bonus[] gift_item_bonuses = new Bonus[0];

        public class Bonus
        {
            public int id;
            public BonusType gift_item_bonus_type;
            public int bonusid;
            public int count;
            public int card_level;
        }

        public enum GiftType
        {
            GIFT_ITEM_NORMAL,
            GIFT_ITEM_CHOOSE,
            GIFT_ITEM_RANDOM,
        }
    }

    public class ConfItem
    {
        public int itemid;
        public string name;
        /// <summary>
        /// "atlas/sprite".
        /// </summary>
        public string icon;
        /// <summary>
        /// Money for selling one.
        /// </summary>
        public int sell_money;

        public enum ItemType
        {
        }
    }

    public class ConfLeaderSkill
    {
        public int id;
        public int buff_id;
    }

    public class ConfMonster
    {
        public int id;
        public string name;
        public long hp;
        public long atk;
        public long def;
        /// <summary>
        /// Moves between its actions.
        /// </summary>
        public int cd;
        /// <summary>
        /// Its colour, against which the player's defence counts, and its actions in turn
        /// (ConfMonsterActionPolicy); with none it attacks with its attack.
        /// </summary>
        public CellType type;
        public int action_policy;

        private static readonly ConfMonsterActionAttack PlainAttack = new ConfMonsterActionAttack
        {
            attack = new DataAttackParameter { damage_type = SkillDamageType.SKILL_DAMAGE_TYPE_ATK_PERCENTAGE, atk = 100 },
        };

        /// <summary>
        /// The action that comes with the number, in turn.
        /// </summary>
        public ConfMonsterAction GetAction(int number)
        {
            ConfMonsterActionPolicy policy = action_policy != 0 ? Config.Get<ConfMonsterActionPolicy>(action_policy, false) : null;
            return policy != null && policy.actions.Length > 0 ? Config.Get<ConfMonsterAction>(policy.actions[number % policy.actions.Length]) : PlainAttack;
        }

        public enum MonsterSize
        {
        }
    }

    /// <summary>
    /// What a monster does when its count runs out: by default, it waits.
    /// </summary>
    public class ConfMonsterAction
    {
        public int id;

        public enum PlayAttack
        {
        }

        public virtual IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => c => c.ShowFloatInfo(Locale.L("fight.info.monster.wait", monster.Conf.name)));
        }
    }

    public class ConfMonsterActionAddBuff : ConfMonsterAction
    {
        public int buff;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => c => c.PlayerMan.AddBuff(buff, -1));
        }
    }

    public class ConfMonsterActionAddDebuff : ConfMonsterAction
    {
        public int debuff;
        public bool target_all;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => c => state.Targets(target_all, monster).ForEach(m => c.DungeonMan.AddDebuff(m, debuff, -1)));
        }
    }

    public class ConfMonsterActionAttack : ConfMonsterAction
    {
        public DataAttackParameter attack;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return EffectCastResult.HurtPlayer(attack, monster.Attack, monster.Conf.type, monster.Conf.name);
        }
    }

    public class ConfMonsterActionBoardChangeCell : ConfMonsterAction
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return cells.Cast(DataCellPos.Invalid, false, false);
        }
    }

    public class ConfMonsterActionBoardRemoveCell : ConfMonsterAction
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return cells.Cast(DataCellPos.Invalid, true, false);
        }
    }

    public class ConfMonsterActionBoardSetCell : ConfMonsterActionBoardChangeCell
    {
    }

    /// <summary>
    /// The monster becomes another (ConfMonster): its attack, defence and highest hp, with the
    /// same share of its hp left.
    /// </summary>
    public class ConfMonsterActionChangeModel : ConfMonsterAction
    {
        public int monster;

        public override IEffectCastResult Cast(DataMonster m)
        {
            return new EffectCastResult((random, board, player, state) => c =>
            {
                ConfMonster conf = Config.Get<ConfMonster>(monster);
                c.ShowFloatInfo(Locale.L("fight.info.monster.change", m.Conf.name, conf.name));
                m.hp = conf.hp * m.hp / Math.Max(m.hpMax, 1);
                m.hpMax = conf.hp;
                m.atk = conf.atk;
                m.def = conf.def;
                m.id = monster;
            });
        }
    }

    public class ConfMonsterActionCombineAction : ConfMonsterAction
    {
        public ActionAndCondition[] actions = new ActionAndCondition[0];

        public class ActionAndCondition
        {
            public int action;
            public ConfCondition condition;
        }

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return CombineResult.Of(actions, monster, a => Config.Get<ConfMonsterAction>(a.action).Cast(monster), a => a.condition);
        }
    }

    public class ConfMonsterActionHealMonster : ConfMonsterAction
    {
        public SkillHealType heal_type;
        public long value;
        public CellType heal_cell_type;
        public bool target_all;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return EffectCastResult.HealMonsters(heal_type, value, heal_cell_type, monster, target_all);
        }
    }

    public class ConfMonsterActionPolicy
    {
        public int id;
        public int[] actions = new int[0];
    }

    /// <summary>
    /// Takes the buff (ConfMonsterActionRemoveDebuff: the monster's debuff; 0: every one) off.
    /// </summary>
    public class ConfMonsterActionRemoveBuff : ConfMonsterAction
    {
        public int buff;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => player.buffList.Exists(b => buff == 0 || b.id == buff)
                ? c => c.PlayerMan.RemoveBuffs(b => buff == 0 || b.id == buff) : (Action<Coordinator>)null);
        }
    }

    public class ConfMonsterActionRemoveDebuff : ConfMonsterAction
    {
        public int debuff;

        public override IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => monster.debuffList.Exists(d => debuff == 0 || d.id == debuff)
                ? c => c.DungeonMan.RemoveDebuffs(monster, d => debuff == 0 || d.id == debuff) : (Action<Coordinator>)null);
        }
    }

    public class ConfMonsterActionSuicide : ConfMonsterAction
    {
        public override IEffectCastResult Cast(DataMonster monster)
        {
            return new EffectCastResult((random, board, player, state) => c =>
            {
                monster.hp = 0;
                c.ShowFloatInfo(Locale.L("fight.info.monster.suicide", monster.Conf.name));
            });
        }
    }

    public class ConfMonsterActionWait : ConfMonsterAction
    {
    }

    public class ConfMonsterOrder
    {
    }

    public class ConfMusic
    {
        /// <summary>
        /// The music of the login and role creation screens.
        /// </summary>
        public string login;
    }

    public class ConfMusicLen
    {
    }

    /// <summary>
    /// A team that a new role may start with.
    /// </summary>
    public class ConfNewRoleTeam
    {
        public Card[] cards = new Card[0];

        public class Card
        {
            public int id;
            public int level;
        }
    }

    public class ConfPurchaseMoney
    {
        public int level;
    }

    public class ConfRace
    {
        public int id;
    }

    public class ConfRandomNames
    {
        public class NameConstituteRule
        {
        }
    }

    public class ConfRegion
    {
        public int id;
        public RegionType type;
        /// <summary>
        /// The region's dungeons, in the order they open.
        /// </summary>
        public int[] dungeon_ids = new int[0];
        /// <summary>
        /// The locale key of the name.
        /// </summary>
        public string name;
        /// <summary>
        /// The world area that holds a world region, from 0; an area stays under clouds until
        /// one of its regions opens.
        /// </summary>
        public int area;

        public string Name
        {
            get { return Locale.L(name); }
        }

        /// <summary>
        /// The region's dungeons that are on the map, in their order.
        /// </summary>
        public System.Collections.Generic.IEnumerable<MapDungeon> MapDungeons
        {
            get
            {
                MapRegion region = Bean<MapMan>.Instance.GetRegion(id);
                return region != null ? region.dungeons : new System.Collections.Generic.List<MapDungeon>();
            }
        }
    }

    /// <summary>
    /// A part of the world map; the map has no table of them yet.
    /// </summary>
    public class ConfMapArea
    {
    }

    public class ConfRoleConst
    {
        /// <summary>
        /// Friends a role may have before buying more slots.
        /// </summary>
        public int friend_max;

        public class ConfEverydayNotification
        {
        }
    }

    /// <summary>
    /// What a new role starts with.
    /// </summary>
    public class ConfRoleCreate
    {
        public int cash;
        public int money;
        public ConfNewRoleTeam[] teams = new ConfNewRoleTeam[0];
        /// <summary>
        /// The items in its bag.
        /// </summary>
        public Item[] items = new Item[0];

        public class Item
        {
            public int itemid;
            public int count;
        }
    }

    public class ConfRoleLevel
    {
        public int level;
        public int sp_max;
        /// <summary>
        /// The highest level the role's cards can reach.
        /// </summary>
        public int card_level_max;
    }

    public class ConfRoleTip
    {
    }

    public class ConfScene
    {
        public int id;
    }

    public class ConfServer
    {
        public string name;
        /// <summary>
        /// A test server, taken only after the updater redirected the client to test servers.
        /// </summary>
        public bool test;
        public string host;
        public int port;
    }

    public class ConfServerConst
    {
        public ConfServer[] server_list = new ConfServer[0];
        public string server_status_url;
        public string log_server_url;
    }

    public class ConfShopConst
    {
        /// <summary>
        /// Cash for each further purchase of friend slots, the last repeating.
        /// </summary>
        public int[] extend_friend_slot_size_cost = new int[0];
        public int extend_friend_slot_size_number;
        public int extend_friend_slot_max_size;
        public int revive_cost;
        /// <summary>
        /// Cash for filling the stamina; cash for buy_money_value money.
        /// </summary>
        public int buy_sp_cost;
        public int buy_money_cost;
        public int buy_money_value;
        /// <summary>
        /// One draw of the lottery and ten at once: friend points for the friendship lottery,
        /// cash for the cash lottery.
        /// </summary>
        public int lottery_friendship_cost;
        public int lottery_friendship_ten_cost;
        public int lottery_cash_cost;
        public int lottery_cash_ten_cost;
    }

    public class ConfSimulator
    {
    }

    /// <summary>
    /// What a skill does. A skill that needs a cell is cast on a cell of select_cell_type in
    /// select_cell_state.
    /// </summary>
    public class ConfSkillEffect
    {
        public int id;
        public CellType select_cell_type;
        public CellState select_cell_state = CellState.CELL_STATE_ANY;

        public bool NeedSelectBoard
        {
            get { return select_cell_type != CellType.CELL_TYPE_NULL; }
        }

        public bool CanCastOnCell(DataBoard board, DataCellPos pos)
        {
            return !NeedSelectBoard || (pos.IsValid && board.GetCell(pos).Accept(select_cell_type, select_cell_state));
        }

        /// <summary>
        /// The cast of the card's skill on the cell (Invalid for none).
        /// </summary>
        public virtual IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return new SkillCastResult();
        }
    }

    public class ConfSkillEffectAddBuff : ConfSkillEffect
    {
        public int buff;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return new EffectCastResult((random, board, player, state) => c => c.PlayerMan.AddBuff(buff, player.cardList.IndexOf(card)));
        }
    }

    public class ConfSkillEffectAddDebuff : ConfSkillEffect
    {
        public int debuff;
        public bool target_all;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return new EffectCastResult((random, board, player, state) =>
            {
                List<DataMonster> targets = state.Targets(target_all);
                return targets.Count == 0 ? (Action<Coordinator>)null : c => targets.ForEach(m => c.DungeonMan.AddDebuff(m, debuff, player.cardList.IndexOf(card)));
            });
        }
    }

    /// <summary>
    /// Damage to the target monster, or to every monster with target_all, reckoned from atk by
    /// damage_type with the casting card's attack.
    /// </summary>
    public class ConfSkillEffectAttack : ConfSkillEffect
    {
        public SkillDamageType damage_type;
        public long atk;
        public CellType board_cell_type;
        public long min_damage;
        public long max_damage;
        public bool target_all;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            var parameter = new DataAttackMonsterParameter { damage_type = damage_type, atk = atk, board_cell_type = board_cell_type, min_damage = min_damage, max_damage = max_damage };
            return new SkillAttackResult(parameter, target_all, card);
        }
    }

    public class ConfSkillEffectAttackPlayer : ConfSkillEffect
    {
        public DataAttackParameter attack;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return EffectCastResult.HurtPlayer(attack, card.Atk, CellType.CELL_TYPE_NULL, null);
        }
    }

    /// <summary>
    /// Each card of the colours attacks the target monster, or every monster alive, with atk
    /// percent of its attack and the attack modifier of its colour, as removed cells do.
    /// </summary>
    public class ConfSkillEffectCardAttack : ConfSkillEffect
    {
        public CellType card_type = CellType.CELL_TYPE_ANY_6_COLOR;
        public long atk;
        public bool target_all;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return new EffectCastResult((random, board, player, state) =>
            {
                List<DataMonster> targets = state.Targets(target_all);
                List<DataFightCard> cards = player.cardList.FindAll(c => c != null && (c.Type & card_type) != 0);
                return targets.Count == 0 || cards.Count == 0 ? (Action<Coordinator>)null : c =>
                {
                    long done = 0;
                    foreach (DataFightCard attacker in cards)
                    {
                        long attack = attacker.Atk * atk / 100 * c.PlayerMan.GetPlayerPropertyChangeMap().attack.GetAtk(attacker.Type) / 100;
                        targets.ForEach(m => done += c.HurtMonster(m, m.DamageFrom(attack, attacker.Type)));
                    }
                    c.ShowFloatInfo(Locale.L("fight.info.skill.attack", done));
                };
            });
        }
    }

    public class ConfSkillEffectChangeCell : ConfSkillEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return cells.Cast(pos, false, true);
        }
    }

    public class ConfSkillEffectCombineEffect : ConfSkillEffect
    {
        public EffectAndCondition[] effects = new EffectAndCondition[0];

        public class EffectAndCondition
        {
            public int effect;
            public ConfCondition condition;
        }

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return CombineResult.Of(effects, null, e => Config.Get<ConfSkillEffect>(e.effect).Cast(card, pos), e => e.condition);
        }
    }

    /// <summary>
    /// Heals the player by value, reckoned by heal_type.
    /// </summary>
    public class ConfSkillEffectHealPlayer : ConfSkillEffect
    {
        public SkillHealType heal_type;
        public long value;
        public CellType heal_cell_type;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return EffectCastResult.HealPlayer(heal_type, value, heal_cell_type, card);
        }
    }

    public class ConfSkillEffectRemoveCell : ConfSkillEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return cells.Cast(pos, true, true);
        }
    }

    public class ConfSkillEffectSetCell : ConfSkillEffect
    {
        public DataBoardChangeParameter cells;

        public override IEffectCastResult Cast(DataFightCard card, DataCellPos pos)
        {
            return cells.Cast(pos, false, true);
        }
    }

    public class ConfSound
    {
        /// <summary>
        /// The sounds of the ten-draw reveals, by lottery.
        /// </summary>
        public string tenRollCashLottery;
        public string tenRollFriendLottery;
        public string tenRollVipLottery;
    }

    public class ConfSpecialItem : ConfItem
    {
        public Type special_item_key;
        public int special_item_value;

        public enum Type
        {
            SPECIAL_ITEM_CASH,
            SPECIAL_ITEM_EXP,
            SPECIAL_ITEM_FRIENDPOINT,
            SPECIAL_ITEM_MONEY,
            SPECIAL_ITEM_SPIRIT,
            SPECIAL_ITEM_VIPEXP,
        }
    }

    public class ConfStyleAction
    {
    }

    public class ConfTask
    {
        public int id;

        public class Bonus
        {
        }

        public class Finish_Requirement
        {
        }

        public class Trigger_Requirement
        {
        }
    }

    public class ConfTeamMemberReplace
    {
        public int id;

        public class Member
        {
        }
    }

    public class ConfTeamSlotOpenLevel
    {
        public int id;
    }

    /// <summary>
    /// A ranking of the roles: what they are ranked by, under a name (locale key).
    /// </summary>
    public class ConfTopList
    {
        public int id;
        public TopListType type;
        public string name;

        public enum TopListType
        {
            /// <summary>
            /// By level, then exp.
            /// </summary>
            TOPLIST_TYPE_LEVEL,
            /// <summary>
            /// By the stars got in all dungeons.
            /// </summary>
            TOPLIST_TYPE_STAR,
        }
    }

    public class ConfTopListBonus
    {
        public int id;
    }

    public class ConfTopListLevelRange
    {
    }

    /// <summary>
    /// A tutorial: its type, the trigger and subject (0 for any) that start it, and whether it
    /// plays only once.
    /// </summary>
    public class ConfTutorial
    {
        public int id;
        public TutorialType tutorial;
        public TutorialTrigger trigger_type;
        public int trigger_subject_id;
        public bool show_once;
    }

    public class ConfTutorialConst
    {
        public int[] specialcell_ignore_dungeons = new int[0];
        /// <summary>
        /// The conversation (ConfFightConversation) that teaches a special cell type or state.
        /// </summary>
        public SerializableDictionary<CellType, int> special_celltype_conversation = new SerializableDictionary<CellType, int>();
        public SerializableDictionary<CellState, int> special_cellstate_conversation = new SerializableDictionary<CellState, int>();
        public int upgrade_find_card_id;

        public class BoardPos
        {
        }

        public class Swap
        {
        }
    }

    public class ConfVip
    {
        public int id;
        public int level;
        /// <summary>
        /// The VIP exp that the level needs.
        /// </summary>
        public int exp;

        public class Bonus
        {
        }
    }

    public class ConfVisualEffect
    {
        public int id;
    }

    public class ConfVisualEffectFly : ConfVisualEffect
    {
        public enum VisualEffectFlyPath
        {
        }

        public enum VisualEffectFlyPosition
        {
        }

        public enum VisualEffectFlySpeed
        {
        }
    }

    public class ConfVisualEffectGroup : ConfVisualEffect
    {
        public class VisualEffect
        {
        }

        public enum VisualEffectGroupType
        {
        }
    }

    public class ConfVisualEffectOnBoard : ConfVisualEffect
    {
        public enum VisualEffectOnBoardType
        {
        }
    }

    public class ConfVisualEffectOnCard : ConfVisualEffect
    {
        public enum VisualEffectOnCardType
        {
        }
    }

    public class ConfVisualEffectOnMonster : ConfVisualEffect
    {
        public enum VisualEffectMonsterFilter
        {
        }

        public enum VisualEffectOnMonsterType
        {
        }
    }

    public class ConfVisualEffectOnPosition : ConfVisualEffect
    {
        public enum VisualEffectOnPositionType
        {
        }
    }
}

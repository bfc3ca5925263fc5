namespace Dravonix
{
    // The config tables' row types, keyed by the column that Config's OData names.

    public class ConfAccess
    {
        public ModuleName module;
    }

    public class ConfActivity
    {
        public int id;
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

    public class ConfActivityDungeon : ConfActivity
    {
    }

    public class ConfActivityLotteryWeight
    {
        public int id;

        public enum LotteryItemBonusType
        {
        }

        public class LotteryWeight
        {
        }
    }

    public class ConfAddCash
    {
        public int id;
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
    }

    public class ConfBootUi
    {
    }

    public class ConfBuff
    {
        public int id;
    }

    public class ConfBuffEffect
    {
        public int id;
    }

    public class ConfBuffEffectAttack : ConfBuffEffect
    {
    }

    public class ConfBuffEffectAttackPlayer : ConfBuffEffect
    {
    }

    public class ConfBuffEffectBoardChangeCell : ConfBuffEffect
    {
    }

    public class ConfBuffEffectBoardChangeSelectedCell : ConfBuffEffect
    {
    }

    public class ConfBuffEffectBoardRemoveCell : ConfBuffEffect
    {
    }

    public class ConfBuffEffectBoardSetCell : ConfBuffEffect
    {
    }

    public class ConfBuffEffectChangeCellStore : ConfBuffEffect
    {
    }

    public class ConfBuffEffectChangeCellWeight : ConfBuffEffect
    {
        public class TypeStateWeight
        {
        }

        public class TypeWeight
        {
        }
    }

    public class ConfBuffEffectChangeProperty : ConfBuffEffect
    {
    }

    public class ConfBuffEffectCombineEffect : ConfBuffEffect
    {
        public class EffectAndCondition
        {
        }
    }

    public class ConfBuffEffectDisableAttack : ConfBuffEffect
    {
    }

    public class ConfBuffEffectDisableDrop : ConfBuffEffect
    {
    }

    public class ConfBuffEffectHealPlayer : ConfBuffEffect
    {
    }

    public class ConfBuffEffectPreventDeath : ConfBuffEffect
    {
    }

    public class ConfBuffEffectStopSkillCd : ConfBuffEffect
    {
    }

    public class ConfBuffEffectTranscolor : ConfBuffEffect
    {
    }

    public class ConfCard
    {
        public int id;
        public string name;
    }

    public class ConfCardConst
    {
    }

    public class ConfCardEvolve
    {
        public int star;
    }

    public class ConfCardSkill
    {
        public int id;
    }

    public class ConfCardStandardGrow
    {
        public int id;
    }

    public class ConfCardSuite
    {
        public int id;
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

    public class ConfCondition
    {
    }

    public class ConfConditionAll : ConfCondition
    {
    }

    public class ConfConditionCellCount : ConfCondition
    {
    }

    public class ConfConditionHp : ConfCondition
    {
    }

    public class ConfConditionPlayerHp : ConfCondition
    {
    }

    public class ConfConditionRound : ConfCondition
    {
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

    public class ConfDebuff
    {
        public int id;
    }

    public class ConfDebuffEffect
    {
        public int id;
    }

    public class ConfDebuffEffectAttackMonster : ConfDebuffEffect
    {
    }

    public class ConfDebuffEffectBoardSetCell : ConfDebuffEffect
    {
    }

    public class ConfDebuffEffectChangeProperty : ConfDebuffEffect
    {
    }

    public class ConfDebuffEffectCombineEffect : ConfDebuffEffect
    {
        public class EffectAndCondition
        {
        }
    }

    public class ConfDebuffEffectDoAction : ConfDebuffEffect
    {
    }

    public class ConfDebuffEffectHealMonster : ConfDebuffEffect
    {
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

        public enum DungeonType
        {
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
    }

    /// <summary>
    /// A condition for a dungeon star, checked against the fight's statistics.
    /// </summary>
    public abstract class ConfDungeonStarRequirement
    {
        public int id;

        public abstract bool IsMet(DataFightStatistics statistics);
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
    }

    public class ConfFightAni
    {
    }

    public class ConfFightConst
    {
        public int revive_alternative_item_id;
        public int revive_alternative_item_cost_count;
    }

    public class ConfFightConversation
    {
        public int id;

        public enum FightConversationTrigger
        {
        }
    }

    public class ConfFightConversationSentence
    {
        public int id;

        public enum FightConversationPosition
        {
        }
    }

    public class ConfFightFaceToFaceAnim
    {
    }

    public class ConfGallery
    {
        public int id;
        /// <summary>
        /// The card ids of the group; owning them all earns the award once.
        /// </summary>
        public int[] cards = new int[0];
        public int award_cash;
        public int award_money;
        public int award_friendpoint;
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
    }

    public class ConfMonster
    {
        public int id;

        public enum MonsterSize
        {
        }
    }

    public class ConfMonsterAction
    {
        public int id;

        public enum PlayAttack
        {
        }
    }

    public class ConfMonsterActionAddBuff : ConfMonsterAction
    {
    }

    public class ConfMonsterActionAddDebuff : ConfMonsterAction
    {
    }

    public class ConfMonsterActionAttack : ConfMonsterAction
    {
    }

    public class ConfMonsterActionBoardChangeCell : ConfMonsterAction
    {
    }

    public class ConfMonsterActionBoardRemoveCell : ConfMonsterAction
    {
    }

    public class ConfMonsterActionBoardSetCell : ConfMonsterAction
    {
    }

    public class ConfMonsterActionChangeModel : ConfMonsterAction
    {
    }

    public class ConfMonsterActionCombineAction : ConfMonsterAction
    {
        public class ActionAndCondition
        {
        }
    }

    public class ConfMonsterActionHealMonster : ConfMonsterAction
    {
    }

    public class ConfMonsterActionPolicy
    {
        public int id;
    }

    public class ConfMonsterActionRemoveBuff : ConfMonsterAction
    {
    }

    public class ConfMonsterActionRemoveDebuff : ConfMonsterAction
    {
    }

    public class ConfMonsterActionSuicide : ConfMonsterAction
    {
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
    }

    public class ConfRoleLevel
    {
        public int level;
        public int sp_max;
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
    }

    public class ConfSimulator
    {
    }

    public class ConfSkillEffect
    {
        public int id;
    }

    public class ConfSkillEffectAddBuff : ConfSkillEffect
    {
    }

    public class ConfSkillEffectAddDebuff : ConfSkillEffect
    {
    }

    public class ConfSkillEffectAttack : ConfSkillEffect
    {
    }

    public class ConfSkillEffectAttackPlayer : ConfSkillEffect
    {
    }

    public class ConfSkillEffectCardAttack : ConfSkillEffect
    {
    }

    public class ConfSkillEffectChangeCell : ConfSkillEffect
    {
    }

    public class ConfSkillEffectCombineEffect : ConfSkillEffect
    {
        public class EffectAndCondition
        {
        }
    }

    public class ConfSkillEffectHealPlayer : ConfSkillEffect
    {
    }

    public class ConfSkillEffectRemoveCell : ConfSkillEffect
    {
    }

    public class ConfSkillEffectSetCell : ConfSkillEffect
    {
    }

    public class ConfSound
    {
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

    public class ConfTopList
    {
        public int id;

        public enum TopListType
        {
        }
    }

    public class ConfTopListBonus
    {
        public int id;
    }

    public class ConfTopListLevelRange
    {
    }

    public class ConfTutorial
    {
        public int id;
    }

    public class ConfTutorialConst
    {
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

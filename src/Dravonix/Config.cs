/*
 * Holds the game's configuration tables as public static fields of Config. Most are int-keyed
 * dictionaries; the rest are single objects or arrays, so any code can read them without an
 * instance. The fields carry attributes such as OData, NonGameLogic and NonXML, with optional map
 * and key arguments, but nothing in this class reads those attributes. Entries are fetched in two
 * ways: Get<T> goes through a per-type static slot, and GetDictForType and GetDictFieldForType
 * find a field by reflection on the dictionary's value type. BoradCastLoaded only logs and invokes
 * the OnConfigLoad subscribers; it does not check whether any table has been filled.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Dravonix
{
    /// <summary>
    /// All members are static. C# runs the field initializers below and then the static constructor
    /// once, before the first access to any static member. So every table with an initializer is
    /// already an empty dictionary or array by the time anything reads it.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Subscribers added with += are invoked in order by BoradCastLoaded. Because this is a
        /// multicast delegate, an exception thrown by one subscriber stops the subscribers after
        /// it.
        /// </summary>
        public static Action OnConfigLoad;

        /// <summary>
        /// Every field from here through dungeonbegintips carries NonGameLogic. version starts as a
        /// constructed object rather than null, and it is the only field that also carries NonXML.
        /// </summary>
        [NonXML]
        [OData]
        [NonGameLogic]
        public static ConfConfigDataMD5 version = new ConfConfigDataMD5();
        [OData]
        [NonGameLogic]
        public static ConfEnv env;
        /// <summary>
        /// The tip and word arrays start as zero-length arrays rather than null, so code that loops
        /// over them before they are assigned sees no elements instead of throwing.
        /// </summary>
        [OData]
        [NonGameLogic]
        public static ConfRoleTip[] loadtips = new ConfRoleTip[0];
        [NonGameLogic]
        [OData]
        public static ConfRoleTip[] fightwintips = new ConfRoleTip[0];
        [OData]
        [NonGameLogic]
        public static ConfRoleTip[] fightlosetips = new ConfRoleTip[0];
        [OData]
        [NonGameLogic]
        public static string[] sensitivewords = new string[0];
        /// <summary>
        /// Fields without an initializer, such as env, randomnames, simulator and the const
        /// objects, stay null until something assigns them, so readers must allow for null.
        /// </summary>
        [OData]
        [NonGameLogic]
        public static ConfRandomNames randomnames;
        [NonGameLogic]
        [OData]
        public static ConfSimulator simulator;
        [OData]
        [NonGameLogic]
        public static Dictionary<int, ConfTutorial> tutorials = new Dictionary<int, ConfTutorial>(Int32EqualityComparer.Instance);
        [NonGameLogic]
        [OData]
        public static ConfTutorialConst tutorialconst;
        [NonGameLogic]
        [OData]
        public static ConfServerConst serverconst;
        [NonGameLogic]
        [OData]
        public static ConfClientNetworkConst clientconst;
        [NonGameLogic]
        [OData]
        public static ConfMusic music;
        [NonGameLogic]
        [OData]
        public static ConfMusicLen musiclen;
        [NonGameLogic]
        [OData]
        public static ConfSound sound;
        /// <summary>
        /// systemicons has no initializer, so it is null until assigned, unlike celltyperatio, the
        /// other SerializableDictionary.
        /// </summary>
        [NonGameLogic]
        [OData]
        public static SerializableDictionary<SystemIconType, string> systemicons;
        /// <summary>
        /// dungeonbegintips is the only plain Dictionary here without an initializer. Until it is
        /// assigned, GetDictForType(typeof(ConfDungeonBeginTip)) finds the field and returns null,
        /// the same result as when no field matches at all.
        /// </summary>
        [NonGameLogic]
        [OData]
        public static Dictionary<int, ConfDungeonBeginTip> dungeonbegintips;
        /// <summary>
        /// None of the fields from here down carry NonGameLogic. This table passes key = "module"
        /// to OData, while most tables leave key unset.
        /// </summary>
        [OData(key = "module")]
        public static Dictionary<int, ConfAccess> accesscontrols = new Dictionary<int, ConfAccess>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfRoleConst roleconst;
        [OData]
        public static ConfRoleCreate rolecreate;
        /// <summary>
        /// rolelevels and purchasemoneys both pass key = "level", and cardevolves passes "star";
        /// the remaining int-keyed tables set no key.
        /// </summary>
        [OData(key = "level")]
        public static Dictionary<int, ConfRoleLevel> rolelevels = new Dictionary<int, ConfRoleLevel>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfCardConst cardconst;
        [OData]
        public static Dictionary<int, ConfCard> cards = new Dictionary<int, ConfCard>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfCardSkill> cardskills = new Dictionary<int, ConfCardSkill>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfLeaderSkill> leaderskills = new Dictionary<int, ConfLeaderSkill>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfExpType> exptypes = new Dictionary<int, ConfExpType>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfRace> races = new Dictionary<int, ConfRace>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfCardSuite> cardsuites = new Dictionary<int, ConfCardSuite>(Int32EqualityComparer.Instance);
        [OData(key = "star")]
        public static Dictionary<int, ConfCardEvolve> cardevolves = new Dictionary<int, ConfCardEvolve>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfCardStandardGrow> cardstandardgrow = new Dictionary<int, ConfCardStandardGrow>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfEquipEvolve> equipevolves = new Dictionary<int, ConfEquipEvolve>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfDungeonConst dungeonconst;
        [OData]
        public static Dictionary<int, ConfDungeon> dungeons = new Dictionary<int, ConfDungeon>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfBattle> battles = new Dictionary<int, ConfBattle>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfBattleGroup> battlegroups = new Dictionary<int, ConfBattleGroup>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfChapterConversation> chaptercoversations = new Dictionary<int, ConfChapterConversation>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfTeamMemberReplace> teamreplaces = new Dictionary<int, ConfTeamMemberReplace>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfTeamSlotOpenLevel> teamslotopenlevels = new Dictionary<int, ConfTeamSlotOpenLevel>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfBoard> boards = new Dictionary<int, ConfBoard>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfEffectBoard> effectboards = new Dictionary<int, ConfEffectBoard>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfTask> tasks = new Dictionary<int, ConfTask>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfCombo combo;
        /// <summary>
        /// celltyperatio is a two-level table with CellType keys at both levels, read as
        /// celltyperatio[a][b] to get an int. Only the outer dictionary is given
        /// CellTypeEqualityComparer here; the inner dictionaries are not created in this class.
        /// </summary>
        [OData]
        public static SerializableDictionary<CellType, SerializableDictionary<CellType, int>> celltyperatio = new SerializableDictionary<CellType, SerializableDictionary<CellType, int>>(CellTypeEqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfGallery> gallerys = new Dictionary<int, ConfGallery>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfVip> vips = new Dictionary<int, ConfVip>(Int32EqualityComparer.Instance);
        [OData(key = "level")]
        public static Dictionary<int, ConfPurchaseMoney> purchasemoneys = new Dictionary<int, ConfPurchaseMoney>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfTopList> toplists = new Dictionary<int, ConfTopList>(Int32EqualityComparer.Instance);
        /// <summary>
        /// cooktoplistbonuses and damagetoplistbonuses share the value type ConfTopListBonus. So
        /// GetDictFieldForType(typeof(ConfTopListBonus)) finds two matches, logs an error and
        /// returns whichever match GetFields yields last.
        /// </summary>
        [OData]
        public static Dictionary<int, ConfTopListBonus> cooktoplistbonuses = new Dictionary<int, ConfTopListBonus>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfTopListBonus> damagetoplistbonuses = new Dictionary<int, ConfTopListBonus>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfAddCash> addcashs = new Dictionary<int, ConfAddCash>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfAwardDay> awarddays = new Dictionary<int, ConfAwardDay>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfAwardSign> awardsigns = new Dictionary<int, ConfAwardSign>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfAwardChapter> awardchapters = new Dictionary<int, ConfAwardChapter>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfActivityBattleGroupWeight> activitybattlegroupweights = new Dictionary<int, ConfActivityBattleGroupWeight>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfActivityBattleDrop> activitybattledrops = new Dictionary<int, ConfActivityBattleDrop>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfActivityLotteryWeight> activitylotteryweights = new Dictionary<int, ConfActivityLotteryWeight>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfDropTable> droptables = new Dictionary<int, ConfDropTable>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfMonster> monsters = new Dictionary<int, ConfMonster>(Int32EqualityComparer.Instance);
        /// <summary>
        /// Each table with map = typeof(ConfSkillEffect) holds one kind of effect keyed by int, and
        /// its map argument names the value type of confSkillEffectMap below.
        /// Get&lt;ConfSkillEffect&gt; and Get&lt;ConfSkillEffectAttack&gt; use different slots,
        /// because Dictionary&lt;int, T&gt; is a distinct type for each T.
        /// </summary>
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectAttack> skilleffectattacks = new Dictionary<int, ConfSkillEffectAttack>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectCardAttack> skilleffectcardattacks = new Dictionary<int, ConfSkillEffectCardAttack>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectRemoveCell> skilleffectremovecells = new Dictionary<int, ConfSkillEffectRemoveCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectChangeCell> skilleffectchangecells = new Dictionary<int, ConfSkillEffectChangeCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectSetCell> skilleffectsetcells = new Dictionary<int, ConfSkillEffectSetCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectAddDebuff> skilleffectadddebuffs = new Dictionary<int, ConfSkillEffectAddDebuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectAddBuff> skilleffectaddbuffs = new Dictionary<int, ConfSkillEffectAddBuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectHealPlayer> skilleffecthealplayers = new Dictionary<int, ConfSkillEffectHealPlayer>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectCombineEffect> skilleffectcombineeffect = new Dictionary<int, ConfSkillEffectCombineEffect>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfSkillEffect))]
        public static Dictionary<int, ConfSkillEffectAttackPlayer> skilleffectattackplayer = new Dictionary<int, ConfSkillEffectAttackPlayer>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfBuff> buffs = new Dictionary<int, ConfBuff>(Int32EqualityComparer.Instance);
        /// <summary>
        /// The same pattern repeats for buff effects, debuff effects, monster actions, visual
        /// effects, dungeon star requirements, activities and items. In each group the map argument
        /// names the value type of one of the dictionaries declared after the tables.
        /// </summary>
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectChangeProperty> buffeffectchangeproperties = new Dictionary<int, ConfBuffEffectChangeProperty>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectTranscolor> buffeffecttranscolors = new Dictionary<int, ConfBuffEffectTranscolor>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectDisableAttack> buffeffectdisableattacks = new Dictionary<int, ConfBuffEffectDisableAttack>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectChangeCellWeight> buffeffectchangecellweights = new Dictionary<int, ConfBuffEffectChangeCellWeight>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectBoardRemoveCell> buffeffectremoverandomcells = new Dictionary<int, ConfBuffEffectBoardRemoveCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectBoardChangeCell> buffeffectchangecells = new Dictionary<int, ConfBuffEffectBoardChangeCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectBoardChangeSelectedCell> buffeffectchangeselectedcells = new Dictionary<int, ConfBuffEffectBoardChangeSelectedCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectBoardSetCell> buffeffectsetcells = new Dictionary<int, ConfBuffEffectBoardSetCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectHealPlayer> buffeffecthealplayers = new Dictionary<int, ConfBuffEffectHealPlayer>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectAttack> buffeffectattacks = new Dictionary<int, ConfBuffEffectAttack>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectPreventDeath> buffeffectpreventdeath = new Dictionary<int, ConfBuffEffectPreventDeath>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectStopSkillCd> buffeffectstopskillcd = new Dictionary<int, ConfBuffEffectStopSkillCd>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectCombineEffect> buffeffectcombineeffect = new Dictionary<int, ConfBuffEffectCombineEffect>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectDisableDrop> buffeffectdisabledrop = new Dictionary<int, ConfBuffEffectDisableDrop>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectChangeCellStore> buffeffectchangecellstores = new Dictionary<int, ConfBuffEffectChangeCellStore>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfBuffEffect))]
        public static Dictionary<int, ConfBuffEffectAttackPlayer> buffeffectattackplayer = new Dictionary<int, ConfBuffEffectAttackPlayer>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfDebuff> debuffs = new Dictionary<int, ConfDebuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectChangeProperty> debuffeffectchangeproperties = new Dictionary<int, ConfDebuffEffectChangeProperty>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectAttackMonster> debuffeffectattackmonsters = new Dictionary<int, ConfDebuffEffectAttackMonster>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectHealMonster> debuffeffecthealmonsters = new Dictionary<int, ConfDebuffEffectHealMonster>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectBoardSetCell> debuffeffectboardsetsells = new Dictionary<int, ConfDebuffEffectBoardSetCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectCombineEffect> debuffeffectcombineeffect = new Dictionary<int, ConfDebuffEffectCombineEffect>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDebuffEffect))]
        public static Dictionary<int, ConfDebuffEffectDoAction> debuffeffectdoactions = new Dictionary<int, ConfDebuffEffectDoAction>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionAddBuff> monsteractionaddbuffs = new Dictionary<int, ConfMonsterActionAddBuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionRemoveBuff> monsteractionremovebuffs = new Dictionary<int, ConfMonsterActionRemoveBuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionHealMonster> monsteractionhealmonsters = new Dictionary<int, ConfMonsterActionHealMonster>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionAddDebuff> monsteractionadddebuffs = new Dictionary<int, ConfMonsterActionAddDebuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionRemoveDebuff> monteractionremovedebuffs = new Dictionary<int, ConfMonsterActionRemoveDebuff>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionAttack> monsteractionattacks = new Dictionary<int, ConfMonsterActionAttack>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionSuicide> monsteractionsuicides = new Dictionary<int, ConfMonsterActionSuicide>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionBoardChangeCell> monsteractionboardchangecells = new Dictionary<int, ConfMonsterActionBoardChangeCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionBoardRemoveCell> monsteractionboardremovecells = new Dictionary<int, ConfMonsterActionBoardRemoveCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionBoardSetCell> monsteractionboardsetcells = new Dictionary<int, ConfMonsterActionBoardSetCell>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionWait> monsteractionwaits = new Dictionary<int, ConfMonsterActionWait>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionCombineAction> monsteractioncombineaction = new Dictionary<int, ConfMonsterActionCombineAction>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfMonsterAction))]
        public static Dictionary<int, ConfMonsterActionChangeModel> monsteractionchangemodels = new Dictionary<int, ConfMonsterActionChangeModel>(Int32EqualityComparer.Instance);
        /// <summary>
        /// monsteractionpolicies uses plain OData with no map argument, unlike the monster action
        /// tables above it.
        /// </summary>
        [OData]
        public static Dictionary<int, ConfMonsterActionPolicy> monsteractionpolicies = new Dictionary<int, ConfMonsterActionPolicy>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectGroup> visualeffectgroups = new Dictionary<int, ConfVisualEffectGroup>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectOnBoard> onboardvisualeffects = new Dictionary<int, ConfVisualEffectOnBoard>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectOnPosition> onpositionvisualeffects = new Dictionary<int, ConfVisualEffectOnPosition>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectOnMonster> onmonstervisualeffects = new Dictionary<int, ConfVisualEffectOnMonster>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectOnCard> oncardvisualeffects = new Dictionary<int, ConfVisualEffectOnCard>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfVisualEffect))]
        public static Dictionary<int, ConfVisualEffectFly> flyvisualeffects = new Dictionary<int, ConfVisualEffectFly>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDungeonStarRequirement))]
        public static Dictionary<int, ConfDungeonStarRemoveCountRequirement> dungeonstarremovecountrequirements = new Dictionary<int, ConfDungeonStarRemoveCountRequirement>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDungeonStarRequirement))]
        public static Dictionary<int, ConfDungeonStarRoundRequirement> dungeonstarroundrequirements = new Dictionary<int, ConfDungeonStarRoundRequirement>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDungeonStarRequirement))]
        public static Dictionary<int, ConfDungeonStarDamageRequirement> dungeonstardamagerequirements = new Dictionary<int, ConfDungeonStarDamageRequirement>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfDungeonStarRequirement))]
        public static Dictionary<int, ConfDungeonStarCombineRequirement> dungeonstarcombinerequirements = new Dictionary<int, ConfDungeonStarCombineRequirement>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfFightAni fightani;
        [OData]
        public static ConfFightConst fightconst;
        [OData]
        public static Dictionary<int, ConfFightConversation> fightcoversations = new Dictionary<int, ConfFightConversation>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfFightConversationSentence> fightcoversationsentences = new Dictionary<int, ConfFightConversationSentence>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfFightFaceToFaceAnim[] fightfacetofaceanims = new ConfFightFaceToFaceAnim[0];
        [OData]
        public static Dictionary<int, ConfRegion> regions = new Dictionary<int, ConfRegion>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfScene> scenes = new Dictionary<int, ConfScene>(Int32EqualityComparer.Instance);
        [OData]
        public static Dictionary<int, ConfDungeonScene> dungeonscenes = new Dictionary<int, ConfDungeonScene>(Int32EqualityComparer.Instance);
        [OData]
        public static ConfShopConst shopconst;
        [OData(map = typeof(ConfActivity))]
        public static Dictionary<int, ConfActivityDungeon> activitydungeons = new Dictionary<int, ConfActivityDungeon>(Int32EqualityComparer.Instance);
        /// <summary>
        /// The item tables pass both map = typeof(ConfItem) and key = "itemid"; they are the only
        /// tables that set both arguments.
        /// </summary>
        [OData(map = typeof(ConfItem), key = "itemid")]
        public static Dictionary<int, ConfGiftItem> giftitems = new Dictionary<int, ConfGiftItem>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfItem), key = "itemid")]
        public static Dictionary<int, ConfSpecialItem> specialitems = new Dictionary<int, ConfSpecialItem>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfItem), key = "itemid")]
        public static Dictionary<int, ConfEquipItem> equipitems = new Dictionary<int, ConfEquipItem>(Int32EqualityComparer.Instance);
        [OData(map = typeof(ConfItem), key = "itemid")]
        public static Dictionary<int, ConfEquipMaterialItem> equipmaterialitems = new Dictionary<int, ConfEquipMaterialItem>(Int32EqualityComparer.Instance);
        /// <summary>
        /// These dictionaries carry no attributes, and their value types are exactly the types
        /// named by map above. So GetDictForType(typeof(ConfItem)) returns items and never one of
        /// the item tables, whose value types differ.
        /// </summary>
        public static Dictionary<int, ConfSkillEffect> confSkillEffectMap = new Dictionary<int, ConfSkillEffect>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfBuffEffect> confBuffEffectMap = new Dictionary<int, ConfBuffEffect>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfDebuffEffect> confDebuffEffectMap = new Dictionary<int, ConfDebuffEffect>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfMonsterAction> confMonsterActionMap = new Dictionary<int, ConfMonsterAction>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfVisualEffect> confVisualEffectMap = new Dictionary<int, ConfVisualEffect>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfActivity> activities = new Dictionary<int, ConfActivity>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfItem> items = new Dictionary<int, ConfItem>(Int32EqualityComparer.Instance);
        public static Dictionary<int, ConfDungeonStarRequirement> dungeonStarRequirements = new Dictionary<int, ConfDungeonStarRequirement>(Int32EqualityComparer.Instance);
        /// <summary>
        /// InitTypeMap runs exactly once, after all the field initializers and before any static
        /// member of Config is first used. Get&lt;T&gt; and the reflection helpers therefore never
        /// run ahead of it.
        /// </summary>
        static Config()
        {
            Generated.ConfigMapInit.InitTypeMap();
        }

        /// <summary>
        /// Writes a verbose log line, then invokes OnConfigLoad if anyone has subscribed; with no
        /// subscribers the call only logs. Calling it before the tables are filled would run
        /// handlers against empty or null tables.
        /// </summary>
        public static void BoradCastLoaded()
        {
            LogMan.Verbose("notify config loaded");
            // The null check is needed because invoking a delegate field that has no subscribers
            // throws NullReferenceException.
            if (OnConfigLoad != null) OnConfigLoad();
        }

        /// <summary>
        /// Returns the entry stored under key in the dictionary held by the static slot for
        /// Dictionary&lt;int, T&gt;. It returns null when that slot is null or the key is absent,
        /// logging a warning unless warnIfNotExist is false. For example, Get&lt;ConfCard&gt;(7,
        /// false) quietly returns null when id 7 is missing.
        /// </summary>
        public static T Get<T>(int key, bool warnIfNotExist = true) where T : class
        {
            // Nothing in Get fills this slot; a null slot is handled in the same way as a missing
            // key.
            var dict = StaticTypeDictionary<Config, Dictionary<int, T>>.value;
            // ContainsKey followed by the indexer costs two lookups but never throws
            // KeyNotFoundException. A null value stored under an existing key comes back as null
            // with no warning.
            if (dict != null && dict.ContainsKey(key))
            {
                return dict[key];
            }else
            {
                if (warnIfNotExist)
                    LogMan.Warning("Config.Get<{0}> fail: id {1} not exist", typeof(T), key);
                return null;
            }
        }

        /// <summary>
        /// Returns the current value of the matching field as a non-generic IDictionary. It returns
        /// null when no field matches, when the field is null, or when the value does not implement
        /// IDictionary, since the as cast yields null in that case.
        /// </summary>
        public static IDictionary GetDictForType(Type type)
        {
            var field = GetDictFieldForType(type);
            return field != null ? field.GetValue(null) as IDictionary : null;
        }

        /// <summary>
        /// Finds the public field of Config whose type is a dictionary with a value type equal to
        /// type. The comparison uses ==, so subclasses do not match: typeof(ConfSkillEffect) finds
        /// confSkillEffectMap and none of the skill effect tables.
        /// </summary>
        public static FieldInfo GetDictFieldForType(Type type)
        {
            // Returning here keeps a null type from being compared against each field's value
            // type.
            if (type == null)
                return null;
            FieldInfo result = null;
            // GetFields() with no binding flags returns only public fields. The scan runs over
            // every field on each call, and its result is not cached.
            foreach (var field in typeof(Config).GetFields())
            {
                if (TypeUtil.IsSubclassOfDictionary(field.FieldType) && 
                    TypeUtil.GetDictionaryValueType(field.FieldType) == type)
                {
                    // A second match logs an error but does not end the loop. With duplicates, the
                    // result is the last match in GetFields order, which .NET does not promise to
                    // be declaration order.
                    if (result != null)
                        LogMan.Error("Config.GetDictWithType fail : Got two dictionaries with type of " + type.Name);
                    result = field;
                }
            }
            // The result is null when no field matched, and GetDictForType passes that null on to
            // its own caller.
            return result;
        }
    }
}

/*
 * Stores every Config table in a static slot keyed by its row type, so Config.Get<T> finds the
 * table for T with no map over types. Each closed StaticTypeDictionary<Config, Dictionary<int, T>>
 * is its own generic type and so has its own value. The method stores references to the current
 * dictionaries, not copies of them.
 */
using System.Collections.Generic;

namespace Dravonix.Generated
{
	/// <summary>
	/// Registers each table of Config under its row type, for Config.Get&lt;T&gt;. Two tables of one
	/// row type (the top list bonuses) leave the later one registered. Run again after loading, since
	/// loading puts new tables into the fields.
	/// </summary>
	public static class ConfigMapInit
	{
		public static void InitTypeMap()
		{
			// The slot is chosen by the exact row type in the type argument. A table registered
			// under a base or other type lands in that type's slot, and Get<T> for its real row
			// type would not see it.
			StaticTypeDictionary<Config, Dictionary<int, ConfTutorial>>.value = Config.tutorials;
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonBeginTip>>.value = Config.dungeonbegintips;
			StaticTypeDictionary<Config, Dictionary<int, ConfAccess>>.value = Config.accesscontrols;
			// Every slot is Dictionary<int, T>, so each table here is keyed by int, role levels
			// included.
			StaticTypeDictionary<Config, Dictionary<int, ConfRoleLevel>>.value = Config.rolelevels;
			// Config.Get<ConfCard> resolves through this slot, as when CmdBag names a card bonus.
			StaticTypeDictionary<Config, Dictionary<int, ConfCard>>.value = Config.cards;
			StaticTypeDictionary<Config, Dictionary<int, ConfCardSkill>>.value = Config.cardskills;
			StaticTypeDictionary<Config, Dictionary<int, ConfLeaderSkill>>.value = Config.leaderskills;
			StaticTypeDictionary<Config, Dictionary<int, ConfExpType>>.value = Config.exptypes;
			StaticTypeDictionary<Config, Dictionary<int, ConfRace>>.value = Config.races;
			// The bag menu also scans Config.cardsuites directly for soul stones; this slot points
			// at the same dictionary until that field is replaced and this method has not yet run
			// again.
			StaticTypeDictionary<Config, Dictionary<int, ConfCardSuite>>.value = Config.cardsuites;
			StaticTypeDictionary<Config, Dictionary<int, ConfCardEvolve>>.value = Config.cardevolves;
			StaticTypeDictionary<Config, Dictionary<int, ConfCardStandardGrow>>.value = Config.cardstandardgrow;
			StaticTypeDictionary<Config, Dictionary<int, ConfEquipEvolve>>.value = Config.equipevolves;
			// Each line writes one slot and reads one field, so these lines can be reordered
			// freely. The only exception is a repeated row type.
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeon>>.value = Config.dungeons;
			StaticTypeDictionary<Config, Dictionary<int, ConfBattle>>.value = Config.battles;
			StaticTypeDictionary<Config, Dictionary<int, ConfBattleGroup>>.value = Config.battlegroups;
			// Field names are used as they stand, such as chaptercoversations. Lookups go by the
			// row type alone.
			StaticTypeDictionary<Config, Dictionary<int, ConfChapterConversation>>.value = Config.chaptercoversations;
			StaticTypeDictionary<Config, Dictionary<int, ConfTeamMemberReplace>>.value = Config.teamreplaces;
			StaticTypeDictionary<Config, Dictionary<int, ConfTeamSlotOpenLevel>>.value = Config.teamslotopenlevels;
			// ConfBoard and ConfEffectBoard are separate type arguments and therefore separate
			// slots, whatever their relation as classes.
			StaticTypeDictionary<Config, Dictionary<int, ConfBoard>>.value = Config.boards;
			StaticTypeDictionary<Config, Dictionary<int, ConfEffectBoard>>.value = Config.effectboards;
			StaticTypeDictionary<Config, Dictionary<int, ConfTask>>.value = Config.tasks;
			StaticTypeDictionary<Config, Dictionary<int, ConfGallery>>.value = Config.gallerys;
			StaticTypeDictionary<Config, Dictionary<int, ConfVip>>.value = Config.vips;
			StaticTypeDictionary<Config, Dictionary<int, ConfPurchaseMoney>>.value = Config.purchasemoneys;
			StaticTypeDictionary<Config, Dictionary<int, ConfTopList>>.value = Config.toplists;
			StaticTypeDictionary<Config, Dictionary<int, ConfTopListBonus>>.value = Config.cooktoplistbonuses;
			// Config.Get<ConfTopListBonus> therefore reaches only damagetoplistbonuses. The cook
			// table cannot be reached that way, and swapping these two lines would swap which
			// table Get returns.
			StaticTypeDictionary<Config, Dictionary<int, ConfTopListBonus>>.value = Config.damagetoplistbonuses;
			// Each assignment overwrites what an earlier call stored, so calling the method again
			// points every slot at the current field.
			StaticTypeDictionary<Config, Dictionary<int, ConfAddCash>>.value = Config.addcashs;
			StaticTypeDictionary<Config, Dictionary<int, ConfAwardDay>>.value = Config.awarddays;
			StaticTypeDictionary<Config, Dictionary<int, ConfAwardSign>>.value = Config.awardsigns;
			StaticTypeDictionary<Config, Dictionary<int, ConfAwardChapter>>.value = Config.awardchapters;
			// Activity weight and drop tables sit under their own row types. Config.activities is
			// registered with the base-type maps near the end.
			StaticTypeDictionary<Config, Dictionary<int, ConfActivityBattleGroupWeight>>.value = Config.activitybattlegroupweights;
			StaticTypeDictionary<Config, Dictionary<int, ConfActivityBattleDrop>>.value = Config.activitybattledrops;
			StaticTypeDictionary<Config, Dictionary<int, ConfActivityLotteryWeight>>.value = Config.activitylotteryweights;
			StaticTypeDictionary<Config, Dictionary<int, ConfDropTable>>.value = Config.droptables;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonster>>.value = Config.monsters;
			// One slot per concrete skill-effect row type. The map under the base ConfSkillEffect
			// is a separate slot further down, so Get must be called with the type of the table
			// wanted.
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectAttack>>.value = Config.skilleffectattacks;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectCardAttack>>.value = Config.skilleffectcardattacks;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectRemoveCell>>.value = Config.skilleffectremovecells;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectChangeCell>>.value = Config.skilleffectchangecells;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectSetCell>>.value = Config.skilleffectsetcells;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectAddDebuff>>.value = Config.skilleffectadddebuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectAddBuff>>.value = Config.skilleffectaddbuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectHealPlayer>>.value = Config.skilleffecthealplayers;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectCombineEffect>>.value = Config.skilleffectcombineeffect;
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffectAttackPlayer>>.value = Config.skilleffectattackplayer;
			// Buff tables. Some field names differ from their row types, for example
			// buffeffectremoverandomcells under ConfBuffEffectBoardRemoveCell and
			// buffeffectchangecells under ConfBuffEffectBoardChangeCell. The row type decides the
			// slot.
			StaticTypeDictionary<Config, Dictionary<int, ConfBuff>>.value = Config.buffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectChangeProperty>>.value = Config.buffeffectchangeproperties;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectTranscolor>>.value = Config.buffeffecttranscolors;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectDisableAttack>>.value = Config.buffeffectdisableattacks;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectChangeCellWeight>>.value = Config.buffeffectchangecellweights;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectBoardRemoveCell>>.value = Config.buffeffectremoverandomcells;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectBoardChangeCell>>.value = Config.buffeffectchangecells;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectBoardChangeSelectedCell>>.value = Config.buffeffectchangeselectedcells;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectBoardSetCell>>.value = Config.buffeffectsetcells;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectHealPlayer>>.value = Config.buffeffecthealplayers;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectAttack>>.value = Config.buffeffectattacks;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectPreventDeath>>.value = Config.buffeffectpreventdeath;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectStopSkillCd>>.value = Config.buffeffectstopskillcd;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectCombineEffect>>.value = Config.buffeffectcombineeffect;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectDisableDrop>>.value = Config.buffeffectdisabledrop;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectChangeCellStore>>.value = Config.buffeffectchangecellstores;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffectAttackPlayer>>.value = Config.buffeffectattackplayer;
			// Debuff tables, again one slot per concrete row type, with fields used as named,
			// including debuffeffectboardsetsells.
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuff>>.value = Config.debuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectChangeProperty>>.value = Config.debuffeffectchangeproperties;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectAttackMonster>>.value = Config.debuffeffectattackmonsters;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectHealMonster>>.value = Config.debuffeffecthealmonsters;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectBoardSetCell>>.value = Config.debuffeffectboardsetsells;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectCombineEffect>>.value = Config.debuffeffectcombineeffect;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffectDoAction>>.value = Config.debuffeffectdoactions;
			// Monster action tables; monteractionremovedebuffs is the field registered for
			// ConfMonsterActionRemoveDebuff.
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionAddBuff>>.value = Config.monsteractionaddbuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionRemoveBuff>>.value = Config.monsteractionremovebuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionHealMonster>>.value = Config.monsteractionhealmonsters;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionAddDebuff>>.value = Config.monsteractionadddebuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionRemoveDebuff>>.value = Config.monteractionremovedebuffs;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionAttack>>.value = Config.monsteractionattacks;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionSuicide>>.value = Config.monsteractionsuicides;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionBoardChangeCell>>.value = Config.monsteractionboardchangecells;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionBoardRemoveCell>>.value = Config.monsteractionboardremovecells;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionBoardSetCell>>.value = Config.monsteractionboardsetcells;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionWait>>.value = Config.monsteractionwaits;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionCombineAction>>.value = Config.monsteractioncombineaction;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionChangeModel>>.value = Config.monsteractionchangemodels;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterActionPolicy>>.value = Config.monsteractionpolicies;
			// Visual effect tables by concrete type; the base-type map for ConfVisualEffect is
			// registered later.
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectGroup>>.value = Config.visualeffectgroups;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectOnBoard>>.value = Config.onboardvisualeffects;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectOnPosition>>.value = Config.onpositionvisualeffects;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectOnMonster>>.value = Config.onmonstervisualeffects;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectOnCard>>.value = Config.oncardvisualeffects;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffectFly>>.value = Config.flyvisualeffects;
			// Dungeon star requirement kinds. Config.dungeonStarRequirements is registered under
			// the base ConfDungeonStarRequirement at the end.
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonStarRemoveCountRequirement>>.value = Config.dungeonstarremovecountrequirements;
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonStarRoundRequirement>>.value = Config.dungeonstarroundrequirements;
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonStarDamageRequirement>>.value = Config.dungeonstardamagerequirements;
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonStarCombineRequirement>>.value = Config.dungeonstarcombinerequirements;
			StaticTypeDictionary<Config, Dictionary<int, ConfFightConversation>>.value = Config.fightcoversations;
			StaticTypeDictionary<Config, Dictionary<int, ConfFightConversationSentence>>.value = Config.fightcoversationsentences;
			StaticTypeDictionary<Config, Dictionary<int, ConfRegion>>.value = Config.regions;
			StaticTypeDictionary<Config, Dictionary<int, ConfScene>>.value = Config.scenes;
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonScene>>.value = Config.dungeonscenes;
			StaticTypeDictionary<Config, Dictionary<int, ConfActivityDungeon>>.value = Config.activitydungeons;
			// Item kinds each get a slot: gift, special, equip and equip material. CmdBag tests
			// item.Conf against these same classes to pick the dialog for a bag item.
			StaticTypeDictionary<Config, Dictionary<int, ConfGiftItem>>.value = Config.giftitems;
			StaticTypeDictionary<Config, Dictionary<int, ConfSpecialItem>>.value = Config.specialitems;
			StaticTypeDictionary<Config, Dictionary<int, ConfEquipItem>>.value = Config.equipitems;
			StaticTypeDictionary<Config, Dictionary<int, ConfEquipMaterialItem>>.value = Config.equipmaterialitems;
			// Base-type maps. Get<ConfSkillEffect>, Get<ConfBuffEffect>, Get<ConfDebuffEffect>,
			// Get<ConfMonsterAction> and Get<ConfVisualEffect> read these map fields, which are
			// slots apart from every per-kind table above.
			StaticTypeDictionary<Config, Dictionary<int, ConfSkillEffect>>.value = Config.confSkillEffectMap;
			StaticTypeDictionary<Config, Dictionary<int, ConfBuffEffect>>.value = Config.confBuffEffectMap;
			StaticTypeDictionary<Config, Dictionary<int, ConfDebuffEffect>>.value = Config.confDebuffEffectMap;
			StaticTypeDictionary<Config, Dictionary<int, ConfMonsterAction>>.value = Config.confMonsterActionMap;
			StaticTypeDictionary<Config, Dictionary<int, ConfVisualEffect>>.value = Config.confVisualEffectMap;
			StaticTypeDictionary<Config, Dictionary<int, ConfActivity>>.value = Config.activities;
			// ConfItem resolves to Config.items; CmdBag's BonusText uses Get<ConfItem> for an
			// item's name in the gain text.
			StaticTypeDictionary<Config, Dictionary<int, ConfItem>>.value = Config.items;
			// Order among distinct row types is irrelevant; only the repeated ConfTopListBonus
			// slot depends on which line runs last.
			StaticTypeDictionary<Config, Dictionary<int, ConfDungeonStarRequirement>>.value = Config.dungeonStarRequirements;
		}
	}
}

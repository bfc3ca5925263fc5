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

    public class ConfConfigDataMD5
    {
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
    }

    public class ConfDungeonScene
    {
        public int id;
    }

    public class ConfDungeonStarCombineRequirement : ConfDungeonStarRequirement
    {
        public enum CombineOp
        {
        }
    }

    public class ConfDungeonStarDamageRequirement : ConfDungeonStarRequirement
    {
    }

    public class ConfDungeonStarRemoveCountRequirement : ConfDungeonStarRequirement
    {
    }

    public class ConfDungeonStarRequirement
    {
        public int id;
    }

    public class ConfDungeonStarRoundRequirement : ConfDungeonStarRequirement
    {
    }

    public class ConfEffectBoard
    {
        public int id;
    }

    public class ConfEnv
    {
    }

    public class ConfEquipEvolve
    {
        public int id;
    }

    public class ConfEquipItem : ConfItem
    {
        public class ForgeMaterial
        {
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
    }

    public class ConfGiftItem : ConfItem
    {
        public class Bonus
        {
        }

        public enum GiftType
        {
        }
    }

    public class ConfItem
    {
        public int itemid;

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
    }

    public class ConfMusicLen
    {
    }

    public class ConfNewRoleTeam
    {
        public class Card
        {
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
    }

    public class ConfRoleConst
    {
        public class ConfEverydayNotification
        {
        }
    }

    public class ConfRoleCreate
    {
    }

    public class ConfRoleLevel
    {
        public int level;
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
    }

    public class ConfServerConst
    {
        public ConfServer[] server_list = new ConfServer[0];
    }

    public class ConfShopConst
    {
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
        public enum Type
        {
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

    public class ConfUpdate
    {
    }

    public class ConfVip
    {
        public int id;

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

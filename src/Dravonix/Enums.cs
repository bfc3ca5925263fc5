namespace Dravonix
{

    public enum BonusType
    {
        GIFT_ITEM_BONUS_CARD,
        GIFT_ITEM_BONUS_ITEM,
    }

    public enum BuffClearFlag
    {
    }

    public enum BuffTriggerType
    {
    }

    public enum CellRemoveStyle
    {
    }

    public enum DebuffTriggerType
    {
    }

    /// <summary>
    /// The stars of a dungeon, one bit each: the first for clearing it, the other two for its
    /// star requirements.
    /// </summary>
    [System.Flags]
    public enum DungeonStatus
    {
        DUNGEON_STATUS_NONE = 0,
        DUNGEON_STATUS_STAR_1 = 1 << 0,
        DUNGEON_STATUS_STAR_2 = 1 << 1,
        DUNGEON_STATUS_STAR_3 = 1 << 2,
    }

    public enum EquipColor
    {
    }

    public enum EquipPathType
    {
    }

    public enum EquipPropertyType
    {
    }

    public enum FightFaceToFaceAnim
    {
    }

    public enum FightFaceToFaceTrigger
    {
    }

    public enum GameStep
    {
    }

    // In the order of the main menu's bottom buttons that open them.
    public enum ModuleName
    {
        MODULE_NAME_MAP,
        MODULE_NAME_TEAM,
        MODULE_NAME_DUNGEONS,
        MODULE_NAME_FRIENDS,
        MODULE_NAME_GALLERY,
        MODULE_NAME_SHOP,
        MODULE_NAME_CARD_BAG,
        MODULE_NAME_BAG,
        MODULE_NAME_LOTTERY,
    }

    public static class ModuleNameEx
    {
        public static string ToLocaleName(this ModuleName module)
        {
            return Locale.L("module." + module);
        }
    }

    public enum MonsterActionCastType
    {
    }

    public enum NameConstitutePos
    {
    }

    /// <summary>
    /// Which of the player's multipliers (PlayerPropertyChangeMap) a buff changes, for cards of a
    /// colour.
    /// </summary>
    public enum PropertyChangeType
    {
        PROPERTY_CHANGE_ATK,
        PROPERTY_CHANGE_HP,
        PROPERTY_CHANGE_DEF,
        PROPERTY_CHANGE_HEAL,
    }

    /// <summary>
    /// Where a region shows: on the world map, whose dungeons open one after another, or among
    /// the activities.
    /// </summary>
    public enum RegionType
    {
        REGION_WORLD_MAP,
        REGION_ACTIVITY,
    }

    public enum SceneId
    {
    }

    /// <summary>
    /// How an attack's damage is reckoned from its atk: atk itself, percent of the target's hp or
    /// highest hp, percent of the attacker's attack (with or without its modifiers), or atk for
    /// each cell of a kind on the board.
    /// </summary>
    public enum SkillDamageType
    {
        SKILL_DAMAGE_TYPE_CONST,
        SKILL_DAMAGE_TYPE_TARGET_HP_PERCENTAGE,
        SKILL_DAMAGE_TYPE_TARGET_MAX_HP_PERCENTAGE,
        SKILL_DAMAGE_TYPE_ATK_PERCENTAGE,
        SKILL_DAMAGE_TYPE_ATK_PERCENTAGE_WITHCHANGE_MAP,
        SKILL_DAMAGE_TYPE_CELL_COUNT,
    }

    /// <summary>
    /// The cells round the cell that a skill is cast on which it takes: that cell, its row, its
    /// column, both, or the cells next to it.
    /// </summary>
    public enum SkillEffectBoardSelectionRange
    {
        BOARD_SELECTION_RANGE_SINGLE,
        BOARD_SELECTION_RANGE_ROW,
        BOARD_SELECTION_RANGE_COLUMN,
        BOARD_SELECTION_RANGE_CROSS,
        BOARD_SELECTION_RANGE_AROUND,
    }

    /// <summary>
    /// How a heal is reckoned from its value: the value itself, percent of the card's heal or of
    /// the target's highest hp, or the value for each cell of a kind on the board.
    /// </summary>
    public enum SkillHealType
    {
        SKILL_HEAL_TYPE_CONST,
        SKILL_HEAL_TYPE_CARD_HEAL_PERCENTAGE,
        SKILL_HEAL_TYPE_TARGET_HP_PERCENTAGE,
        SKILL_HEAL_TYPE_CELL_COUNT,
    }

    public enum SystemIconType
    {
        ICON_OPTION_ACTIVITY,
        ICON_LARGE_CASH,
        ICON_LARGE_MONEY,
        ICON_LARGE_FRIEND_POINT,
    }

    public enum TaskFinishType
    {
    }

    public enum TaskRefreshType
    {
    }

    public enum TaskTriggerType
    {
    }

    public enum TaskType
    {
    }

    // Where tutorials start; the subject is a cell type or state, or a dungeon, by the trigger.
    public enum TutorialTrigger
    {
        TUTORIAL_TRIGGER_SPECIAL_CELL_TYPE,
        TUTORIAL_TRIGGER_SPECIAL_CELL_STATUS,
        TUTORIAL_TRIGGER_CAST_SKILL,
        TUTORIAL_TRIGGER_UNFORCED_CAST_SKILL,
        TUTORIAL_TRIGGER_BEFORE_DUNGEON,
        TUTORIAL_TRIGGER_AFTER_DUNGEON,
        TUTORIAL_TRIGGER_SELECT_PARTNER,
        TUTORIAL_TRIGGER_OPEN_DUNGEON_LIST,
        TUTORIAL_TRIGGER_CAST_LEADER_SKILL,
        TUTORIAL_TRIGGER_ENTER_DUNGEON,
    }

    public enum TutorialType
    {
        TUTORIAL_TYPE_BASIC_REMOVE,
        TUTORIAL_TYPE_FIRST_SKILL_CAST,
        TUTORIAL_TYPE_NORMAL_SKILL_CAST,
        TUTORIAL_TYPE_FIRST_TRAINING,
        TUTORIAL_TYPE_SECOND_TRAINING,
        TUTORIAL_TYPE_THIRD_TRAINING,
        TUTORIAL_TYPE_FOURTH_TRAINING,
        TUTORIAL_TYPE_FIFTH_TRAINING,
        TUTORIAL_TYPE_LEADER_SKILL_CAST,
        TUTORIAL_TYPE_DUNGEON_LIST,
        TUTORIAL_TYPE_SPECIAL_CELL_TYPE,
        TUTORIAL_TYPE_SPECIAL_CELL_STATE,
        TUTORIAL_TYPE_LOTTERY,
        TUTORIAL_TYPE_CASH_TRIGGERED_LOTTERY,
        TUTORIAL_TYPE_COLUMN_REMOVE,
        TUTORIAL_TYPE_UPGRADE,
        TUTORIAL_TYPE_DROP_BOTTOM,
        TUTORIAL_TYPE_SUMMON,
        TUTORIAL_TYPE_ACTIVITY,
        TUTORIAL_TYPE_PARTNER,
        TUTORIAL_TYPE_TEAM,
        TUTORIAL_TYPE_WHOLE_TEAM,
        TUTORIAL_TYPE_CONTINUE_MISSION,
        TUTORIAL_TYPE_ALERT,
        TUTORIAL_TYPE_SELECT_ENEMY,
        TUTORIAL_TYPE_TASK,
        TUTORIAL_TYPE_ENDLESS_SKILL,
        TUTORIAL_TYPE_COLOR_OF_SLIME,
        TUTORIAL_TYPE_MONSTER_TIPS,
        TUTORIAL_TYPE_UNFORCED_DUNGEON,
    }
}

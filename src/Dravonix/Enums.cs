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

    public enum ModuleName
    {
    }

    public enum MonsterActionCastType
    {
    }

    public enum NameConstitutePos
    {
    }

    public enum PropertyChangeType
    {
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

    public enum SkillEffectBoardSelectionRange
    {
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

    public enum TutorialTrigger
    {
    }

    public enum TutorialType
    {
    }
}

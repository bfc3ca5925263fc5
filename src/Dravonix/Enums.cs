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

    public enum SkillDamageType
    {
    }

    public enum SkillEffectBoardSelectionRange
    {
    }

    public enum SkillHealType
    {
    }

    public enum SystemIconType
    {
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

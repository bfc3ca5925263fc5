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

    public enum DungeonStatus
    {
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

    public enum RegionType
    {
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

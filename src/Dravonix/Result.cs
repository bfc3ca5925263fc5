using System;

namespace Dravonix
{
    /// <summary>
    /// The outcome of an action of the game; the player sees a failure as the text
    /// "result." + its name. Success and SUCCESS are one value under two names.
    /// </summary>
    public enum Result
    {
        Success = 0,
        SUCCESS = Success,
        CastFail_NoSkill,
        CastFail_SkillDiabled,
        CastFail_NoCard,
        CastFail_CdStopped,
        CastFail_CountEmpty,
        CastFail_WaitCd,
        CastFail_Ready_NoEffect,
        CastFail_DungeonFinishedOrKilled,
        CastFail_BadCellPos,
        MoveFail_NotSwapable,
        ActionFail_FightOver,
        ActionFail_PlayerDead,
        ReviveFail_NotDead,
        SelectFail_NoMonster,
        ReplayInvalid_Desync,
        ReplayFail_BeginStepOutOfRange,
        UpdateFail_UserCanceled,
        UpdateFail_Network,
        UpdateFail_NewClient,
        CardSerialNotExist,
        CardLevelUpHasReachedMaxLevel,
        CardLevelUpNotEnoughMoney,
    }

    public class DravonixException : Exception
    {
        public readonly Result result;

        public DravonixException(Result result) : base(result.ToString())
        {
            this.result = result;
        }
    }
}

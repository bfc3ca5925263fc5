using System;
using System.Collections.Generic;

namespace Dravonix.Unity
{
    /// <summary>
    /// The game's state machine: one state at a time, entered through SwitchTo.
    /// </summary>
    public class GameMan : Bean<GameMan>
    {
        private readonly Dictionary<GameStateType, Func<GameState>> states = new Dictionary<GameStateType, Func<GameState>>
        {
            { GameStateType.BootUp, () => new GameBootUp() },
            { GameStateType.StartFilm, () => new GameStartFilm() },
            { GameStateType.CreateRole, () => new GameCreateRole() },
            { GameStateType.MainMenu, () => new GameMainMenu() },
            { GameStateType.Fight, () => new GameFight() },
            { GameStateType.FightResult, () => new GameFightResult() },
        };

        /// <summary>
        /// The state the game starts in, and starts again in on a reboot.
        /// </summary>
        public const GameStateType BootState = GameStateType.BootUp;

        private GameState current;

        /// <summary>
        /// Each switch enters a new state object, so no state keeps values from an earlier visit.
        /// </summary>
        public void SwitchTo(GameStateType type, params object[] parameters)
        {
            LogMan.Log("GameMan: enter state {0}", type);
            current = states[type]();
            current.Enter(parameters);
        }

        /// <summary>
        /// Starts the game again from its first state.
        /// </summary>
        public void Reboot()
        {
            LogMan.Log("GameMan: reboot");
            SwitchTo(BootState);
        }

        /// <summary>
        /// Tells the player what failed; finished when the message is closed.
        /// </summary>
        public WaitResult ShowMessageFail(Result result)
        {
            LogMan.Warning("Failed: {0}", result);
            return Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("result." + result));
        }

        /// <summary>
        /// Shows the message, and starts the game again once it is closed.
        /// </summary>
        public void ShowMessageBoxAndReboot(string text)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(text).OnFinish(Reboot);
        }

        public void ShowExceptionAndReboot(Exception e)
        {
            LogMan.Error("Reboot for {0}", e);
            ShowMessageBoxAndReboot(Locale.L("bootup.exception", e.Message));
        }

        /// <summary>
        /// The current state if it is a T, else null.
        /// </summary>
        public T GetState<T>() where T : GameState
        {
            return current as T;
        }
    }
}

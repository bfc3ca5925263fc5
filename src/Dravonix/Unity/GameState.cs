namespace Dravonix.Unity
{
    public enum GameStateType
    {
        BootUp,
        StartFilm,
        CreateRole,
        MainMenu,
        Fight,
        FightResult,
    }

    /// <summary>
    /// One state of the game; GameMan enters it with the parameters of SwitchTo.
    /// </summary>
    public abstract class GameState
    {
        protected abstract void OnEnterState(object[] parameters);

        internal void Enter(object[] parameters)
        {
            OnEnterState(parameters);
        }
    }
}

using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The one object of the boot scene: it sends the engine's console to the game's log, starts
    /// the game and steps the coroutine scheduler each frame.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        void Awake()
        {
            UnityConsoleToLog.RedirectUnityLogs();
        }

        void Start()
        {
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
        }

        void Update()
        {
            Co.Update();
        }
    }
}

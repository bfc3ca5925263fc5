using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The one object of the boot scene: it joins the game's log with the engine's console, starts
    /// the game and steps the coroutine scheduler each frame.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        void Awake()
        {
            // One direction only, or each line would come back around for ever: the editor shows
            // the game's log, a player keeps the engine's messages in it.
            if (PlatformInfo.IsEditor)
            {
                LogToUnityConsole.Init();
            }
            else
            {
                UnityConsoleToLog.RedirectUnityLogs();
            }
        }

        void Start()
        {
            Bean<GameMan>.Instance.SwitchTo(GameMan.BootState);
        }

        void Update()
        {
            Bean<LogSender>.Instance.Update();
            Co.Update();
        }
    }
}

using UnityEngine;

namespace Dravonix
{
    public static class Os
    {
        /// <summary>
        /// The player chose to leave, or the game cannot go on without what it lacks.
        /// </summary>
        public static void UserQuit()
        {
            LogMan.Log("User quit");
            Application.Quit();
        }

        public static void CrashAndQuit(string reason)
        {
            LogMan.Error(reason);
            Application.Quit();
        }
    }
}

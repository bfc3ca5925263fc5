// Stand-in for the analytics service that the game reports its events to: the events go to the
// game's own log instead of being sent.
namespace Dravonix
{
    public static class AnalyzeLogMan
    {
        public const string START_GAME = "start_game";
        public const string LOGIN = "login";
        public const string START_EXTRACT = "start_extract";
        public const string FINISH_EXTRACT = "finish_extract";

        public static void SendLog(string eventName)
        {
            LogMan.Log("Analytics: {0}", eventName);
        }
    }
}

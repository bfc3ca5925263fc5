/*
 * Maps Unity's runtime platform onto the game's own Platform values and exposes the editor and
 * debug flags. NeedUpdate combines the two to decide whether the update path runs.
 */
using UnityEngine;

namespace Dravonix
{
    public enum Platform
    {
        Other,
        Android,
        iPhone,
        StandaloneWindows,
    }

    public static class PlatformInfo
    {
        public static Platform Platform
        {
            get
            {
                // Every runtime other than these three gives Other, and that includes the Unity
                // editor players.
                switch (Application.platform)
                {
                case RuntimePlatform.Android:
                    return Platform.Android;
                case RuntimePlatform.IPhonePlayer:
                    return Platform.iPhone;
                case RuntimePlatform.WindowsPlayer:
                    return Platform.StandaloneWindows;
                default:
                    return Platform.Other;
                }
            }
        }

        public static bool IsEditor
        {
            get { return Application.isEditor; }
        }

        public static bool IsDebugBuild
        {
            get { return Debug.isDebugBuild; }
        }

        /// <summary>
        /// Only the phone builds take client and resource updates from the update server.
        /// </summary>
        public static bool NeedUpdate
        {
            // An Android device build gives true. An Android-targeted run in the editor gives
            // false, because IsEditor is checked first.
            get { return !IsEditor && (Platform == Platform.Android || Platform == Platform.iPhone); }
        }
    }
}

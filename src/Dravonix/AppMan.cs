using UnityEngine;

namespace Dravonix
{
    public class AppMan : Bean<AppMan>
    {
        /// <summary>
        /// On a phone the shipped data is copied to the writable folder before use; elsewhere it
        /// is read where it lies, and logs and saves go beside it.
        /// </summary>
        public void InitAppConfigContext()
        {
            if (!PlatformInfo.IsEditor && (PlatformInfo.Platform == Platform.Android || PlatformInfo.Platform == Platform.iPhone))
            {
                AppConfig.path_context.external_folder = Application.persistentDataPath;
                AppConfig.path_context.init_data_folder = Application.streamingAssetsPath;
            }
            else
            {
                AppConfig.path_context.external_folder = Application.streamingAssetsPath;
                AppConfig.path_context.init_data_folder = null;
            }
        }
    }
}

using UnityEngine;

namespace Dravonix
{
    public static class IdentityMan
    {
        /// <summary>
        /// This device, as the server knows it.
        /// </summary>
        public static string ClientIdentity
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }
    }
}

using System;

namespace Dravonix
{
    /// <summary>
    /// The build this client is.
    /// </summary>
    public static class Version
    {
        public static readonly string revision = typeof(Version).Assembly.GetName().Version.ToString();
        public const string branch = "main";
    }

    /// <summary>
    /// Debug requests of the editor. The cash request of the editor's shop is refused: no cash
    /// comes without a confirmed payment.
    /// </summary>
    public class DebugCommitMan : Bean<DebugCommitMan>
    {
        public void CommitAddShopCash(int cash)
        {
            LogMan.Warning("Debug cash of {0} refused: cash comes only from a confirmed payment", cash);
        }
    }

    public class VipMan : Bean<VipMan>
    {
        /// <summary>
        /// Raised when the role's VIP data changes.
        /// </summary>
        public event Action OnVipDataChange;

        public void NotifyVipDataChange()
        {
            if (OnVipDataChange != null)
            {
                OnVipDataChange();
            }
        }
    }
}

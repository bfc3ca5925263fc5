using System;

namespace Dravonix
{
    /// <summary>
    /// The server's clock, kept as an offset from this machine's.
    /// </summary>
    public class TimeMan : Bean<TimeMan>
    {
        private long offset;

        internal static long LocalTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Server time in seconds since 1970.
        /// </summary>
        public long CurTime()
        {
            return LocalTime() + offset;
        }

        public DateTime CurTimeDate()
        {
            return DateTimeOffset.FromUnixTimeSeconds(CurTime()).LocalDateTime;
        }

        public WaitResult<CommitResult> CommitSyncTime()
        {
            long sent = LocalTime();
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<long>(new TaskSyncTime(sent),
                serverTime => offset = serverTime - (sent + LocalTime()) / 2, null);
        }
    }
}

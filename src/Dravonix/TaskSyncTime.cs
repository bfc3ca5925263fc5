using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Asks the server for its time; the result is the server time in seconds.
    /// </summary>
    public class TaskSyncTime : DravonixNetworkTaskBase
    {
        private readonly long localTime;

        public TaskSyncTime(long localTime)
        {
            this.localTime = localTime;
        }

        public override void LocalDebugRun()
        {
            SetFinishAccept(TimeMan.LocalTime());
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.SYNC_TIME);
            Send(new KeepAlive { t = localTime });
            EndCommit();
        }

        protected void OnKeepAlive(KeepAlive re)
        {
            SetFinishAccept(re.t);
        }
    }
}

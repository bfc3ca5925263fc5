using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Logs the role in and brings its data; force takes the role from a session elsewhere. The
    /// ids name the fight this client still has, if any. Without a server the save's own data
    /// stands, and the result is null.
    /// </summary>
    public class TaskLogin : DravonixNetworkTaskBase
    {
        private readonly int force;
        private readonly int dungeonid;
        private readonly int fightid;

        public TaskLogin(bool force, int dungeonid, int fightid)
        {
            this.force = force ? 1 : 0;
            this.dungeonid = dungeonid;
            this.fightid = fightid;
        }

        public override void LocalDebugRun()
        {
            SetFinishAccept(null);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.LOGIN);
            Send(new Login { force = force, dungeonid = dungeonid, fightid = fightid });
            EndCommit();
        }

        protected void OnLogin_Re(Login_Re re)
        {
            SetFinishAccept(re);
        }

        /// <summary>
        /// The role logged in elsewhere: the boot asks, or takes it over, itself.
        /// </summary>
        public override bool IsSilent
        {
            get { return GetRetCode() == 10018 || GetRetCode() == 10038; }
        }

        /// <summary>
        /// The boot handles a refused login itself: it may ask to take over the role.
        /// </summary>
        protected override bool NeedReboot(ServerNotify serverNotify)
        {
            return false;
        }
    }
}

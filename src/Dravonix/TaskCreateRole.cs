/*
 * Sends a CREATE_ROLE transaction carrying the name, the team index and the invite code. The task
 * finishes with the server's role id, or rejects with its return code. LocalDebugRun finishes the
 * same task offline, without the server.
 */
using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Makes the account's role; the result is the new role's id. The server refuses a name that
    /// is empty or taken.
    /// </summary>
    public class TaskCreateRole : DravonixNetworkTaskBase
    {
        private readonly string name;
        private readonly int teamindex;
        private readonly string inviteCode;

        public TaskCreateRole(string name, int teamindex, string inviteCode)
        {
            this.name = name;
            this.teamindex = teamindex;
            this.inviteCode = inviteCode;
        }

        public override void LocalDebugRun()
        {
            // Offline, a null or empty name is rejected with code 20001, and any other name is
            // accepted with role id 1.
            if (string.IsNullOrEmpty(name))
            {
                SetFinishReject(20001);
                return;
            }
            SetFinishAccept(1L);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.CREATE_ROLE);
            // A null name or invite code is sent as an empty string, so the message fields are
            // never null.
            Send(new CreateRole { rolename = name ?? string.Empty, teamindex = teamindex, invite_code = inviteCode ?? string.Empty });
            EndCommit();
        }

        protected void OnCreateRole_Re(CreateRole_Re re)
        {
            // Any nonzero return code becomes the reject reason unchanged.
            if (re.retcode != 0)
            {
                SetFinishReject(re.retcode);
                return;
            }
            SetFinishAccept(re.roleid);
        }

        /// <summary>
        /// Returns false for every notify, so no server notify asks for a reboot while this task
        /// runs.
        /// </summary>
        protected override bool NeedReboot(ServerNotify serverNotify)
        {
            return false;
        }
    }
}

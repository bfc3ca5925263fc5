/*
 * Searches for roles by id and name through a FriendFind message and returns every match as a
 * DataFriend. Result is itself a List<DataFriend>, so callers enumerate it directly. Offline, it
 * returns an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using LANRAREL;
using LANRAREL.Marshal;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendFind : DravonixNetworkTaskBase
    {
        private readonly long roleId;
        private readonly string roleName;

        public class Result : List<DataFriend>
        {
        }

        /// <summary>
        /// A keyword search sends roleId 0, with the keyword as the name.
        /// </summary>
        public TaskFriendFind(string keyword)
        { roleId = 0; roleName = keyword; }

        public TaskFriendFind(long roleId, string roleName)
        {
            this.roleId = roleId;
            this.roleName = roleName;
        }

        public override void LocalDebugRun()
        {
            SetFinishAccept(new Result());
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.FRIEND_FIND);
            Send(new FriendFind
                {
                    roleid = roleId,
                    rolename = roleName
                });
            EndCommit();
        }

        protected void OnFriendFind_Re(FriendFind_Re re)
        {
            var data = new Result();
            // Each reply entry is converted in order. No matches give an empty Result, not a
            // rejection.
            data.AddRange(re.results.Select(x => NetDataUtil.ToFriend(x)));
            SetFinishAccept(data);
        }
    }
}

/*
 * Removes a friend by sending FriendDelete with its id. The reply confirms the role id and gives a
 * new friend timestamp, and the Result reuses the DataFriend passed in. Offline, the same friend
 * comes back with timestamp 0.
 */
using LANRAREL;
using LANRAREL.Marshal;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendDelete : DravonixNetworkTaskBase
    {
        private readonly DataFriend friend;

        public TaskFriendDelete(DataFriend friend)
        {
            this.friend = friend;
        }

        public class Result
        {
            public DataFriend friend;
            public long friend_timestamp;
        }

        public override void LocalDebugRun()
        {
            SetFinishAccept(new Result
                {
                    friend = friend
                });
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.FRIEND_DELETE);
            Send(new FriendDelete
                {
                    roleid = friend.id
                });
            EndCommit();
        }

        protected void OnFriendDelete_Re(FriendDelete_Re re)
        {
            // The confirmed id must match before this friend is reported as deleted.
            Global.Assert(re.roleid == friend.id);
            SetFinishAccept(new Result
            {
                friend = friend, 
                friend_timestamp = re.friend_timestamp
            });
        }
    }
}

/*
 * Declines a pending friend request by sending FriendAgree under the FRIEND_AGREE transaction,
 * with agree set to 1 and the friend's id. The reply is used only for its friend timestamp, and
 * the Result reuses the friend passed in. Offline, it returns that friend with timestamp 0.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendRejectRequest : DravonixNetworkTaskBase
    {
        private readonly DataFriend friend;

        public TaskFriendRejectRequest(DataFriend friend)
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
            BeginCommit(TransactionType.FRIEND_AGREE);
            Send(new FriendAgree
                {
                    agree = 1,
                    roleid = friend.id
                });
            EndCommit();
        }

        protected void OnFriendAgree_Re(FriendAgree_Re re)
        {
            // The reply's friend is neither checked nor converted here, unlike in the accept task.
            SetFinishAccept(new Result
            {
                friend = friend, 
                friend_timestamp = re.friend_timestamp
            });
        }
    }
}

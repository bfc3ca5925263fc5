/*
 * Accepts a pending friend request by sending FriendAgree with that friend's id. It returns the
 * friend as the reply describes it, together with a friend timestamp. Offline, it returns the
 * given friend with timestamp 0.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendAcceptRequest : DravonixNetworkTaskBase
    {
        private readonly DataFriend friend;

        public TaskFriendAcceptRequest(DataFriend friend)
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
            // Only roleid is set and agree keeps its default; the reject task sends this same
            // message with agree 1.
            Send(new FriendAgree
                {
                    roleid = friend.id
                });
            EndCommit();
        }

        protected void OnFriendAgree_Re(FriendAgree_Re re)
        {
            // The reply must concern the friend that was sent. The friend data is then rebuilt
            // from the reply instead of reusing the one passed in.
            Global.Assert(re.friend.roleid == friend.id);
            SetFinishAccept(new Result
            {
                friend = NetDataUtil.ToFriend(re.friend), 
                friend_timestamp = re.friend_timestamp
            });
        }
    }
}

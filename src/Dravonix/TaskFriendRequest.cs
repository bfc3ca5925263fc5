/*
 * Sends a friend application to one role, built from either a raw role id or a DataFriend. It
 * returns the applied-to friend as the reply reports it, plus a friend timestamp. Offline, it
 * accepts an empty Result.
 */
using LANRAREL;
using LANRAREL.Marshal;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendRequest : DravonixNetworkTaskBase
    {
        private readonly long roleId;

        public TaskFriendRequest(long friend)
        { roleId = friend; }

        public TaskFriendRequest(DataFriend f)
        { roleId = f.id; }

        public class Result
        {
            public DataFriend requestedFriend;
            public long friend_timestamp;
        }

        /// <summary>
        /// Offline, requestedFriend stays null and friend_timestamp stays 0.
        /// </summary>
        public override void LocalDebugRun()
        { SetFinishAccept(new Result()); }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.FRIEND_APPLY);
            Send(new FriendApply
			{ 
				roleid = roleId 
			});
            EndCommit();
        }

        protected void OnFriendApply_Re(FriendApply_Re re)
        {
            SetFinishAccept(new Result
                {
                    requestedFriend = NetDataUtil.ToFriend(re.friend),
					friend_timestamp = re.friend_timestamp,
                });
        }
    }
}

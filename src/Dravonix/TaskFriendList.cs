/*
 * Fetches the friend list and the pending request list. Online, both come from a FriendList reply
 * along with a friend timestamp. Offline, they are copied from the locally held friend data with
 * timestamp 0. The lists in Result start empty, so either path only appends.
 */
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendList : DravonixNetworkTaskBase
    {
        public class Result
        {
	        public long friend_timestamp;
            public List<DataFriend> list = new List<DataFriend>();
            public List<DataFriend> applylist = new List<DataFriend>();
        }

        public TaskFriendList()
        { }

        public override void LocalDebugRun()
        {
            var result = new Result();
            // The lists are new, so adding or removing local friends later does not change this
            // Result's lists.
            result.list.AddRange(Bean<GameData>.Instance.net.friend.Friends);
            result.applylist.AddRange(Bean<GameData>.Instance.net.friend.Requests);
            SetFinishAccept(result);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.FRIEND_LIST);
            Send(new FriendList());
            EndCommit();
        }

        protected void OnFriendList_Re(FriendList_Re re)
        {
            var result = new Result();

            result.friend_timestamp = re.friend_timestamp;

            // Friends and applicants are converted separately, and each keeps the reply's order.
            foreach (var f in re.friends)
            {
                result.list.Add(NetDataUtil.ToFriend(f));
            }

            foreach (var f in re.applylist)
            {
                result.applylist.Add(NetDataUtil.ToFriend(f));
            }
            SetFinishAccept(result);
        }
    }
}

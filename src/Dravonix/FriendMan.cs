using System;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// The role's friends: each commit goes to the server, and what it accepts is applied to the
    /// friend list (GameData.net.friend). A rejected commit changes nothing.
    /// </summary>
    public class FriendMan : Bean<FriendMan>
    {
        /// <summary>
        /// After the friends, the requests or the friend slots changed.
        /// </summary>
        public event Action OnFriendChange;

        private static DataNet Net
        {
            get { return Bean<GameData>.Instance.net; }
        }

        /// <summary>
        /// The friends the role may have: the config's number and the slots bought with cash.
        /// </summary>
        public int FriendMax
        {
            get { return Config.roleconst.friend_max + Net.role.friend_max_by_cash; }
        }

        /// <summary>
        /// The friends and requests from the server. A friend keeps its new mark; a friend not
        /// in the list before is new.
        /// </summary>
        public WaitResult<CommitResult> CommitRefreshFriendList()
        {
            return Commit<TaskFriendList.Result>(new TaskFriendList(), r =>
            {
                DataFriendList list = Net.friend;
                var friends = new SerializableDictionary<long, DataFriend>();
                foreach (DataFriend f in r.list)
                {
                    DataFriend before = list[f.id];
                    f.IsNew = before == null || before.IsNew;
                    friends[f.id] = f;
                }
                list.friends = friends;
                list.requests.Clear();
                r.applylist.ForEach(f => list.requests[f.id] = f);
            });
        }

        /// <summary>
        /// Roles by id when the keyword is a number, else by a part of their name; the result
        /// (TaskFriendFind.Result) is in the commit's result.
        /// </summary>
        public WaitResult<CommitResult> CommitFindFriend(string keyword)
        {
            keyword = (keyword ?? string.Empty).Trim();
            long id;
            return Commit<TaskFriendFind.Result>(long.TryParse(keyword, out id) ? new TaskFriendFind(id, string.Empty) : new TaskFriendFind(keyword), null);
        }

        /// <summary>
        /// Recommended roles (TaskFriendRecommendGet.Result in the commit's result); the task
        /// itself brings the friends' points up to date.
        /// </summary>
        public WaitResult<CommitResult> CommitGetRecommend()
        {
            return Commit<TaskFriendRecommendGet.Result>(new TaskFriendRecommendGet(), null);
        }

        /// <summary>
        /// Asks the role to be a friend; it becomes one when it accepts.
        /// </summary>
        public WaitResult<CommitResult> CommitRequestFriend(DataFriend friend)
        {
            return Commit<TaskFriendRequest.Result>(new TaskFriendRequest(friend), null);
        }

        public WaitResult<CommitResult> CommitAcceptRequest(DataFriend friend)
        {
            return Commit<TaskFriendAcceptRequest.Result>(new TaskFriendAcceptRequest(friend), r =>
            {
                Net.friend.requests.Remove(friend.id);
                r.friend.IsNew = true;
                Net.friend.friends[r.friend.id] = r.friend;
            });
        }

        public WaitResult<CommitResult> CommitRejectRequest(DataFriend friend)
        {
            return Commit<TaskFriendRejectRequest.Result>(new TaskFriendRejectRequest(friend), r => Net.friend.requests.Remove(r.friend.id));
        }

        public WaitResult<CommitResult> CommitDeleteFriend(DataFriend friend)
        {
            return Commit<TaskFriendDelete.Result>(new TaskFriendDelete(friend), r => Net.friend.friends.Remove(r.friend.id));
        }

        /// <summary>
        /// More friend slots for cash; the server says how many the role has and what they cost.
        /// </summary>
        public WaitResult<CommitResult> CommitBuyFriendMaxSize()
        {
            return Commit<TaskBuyFriendMaxSize.Result>(new TaskBuyFriendMaxSize(), r =>
            {
                Net.role.friend_max_by_cash = r.friendMaxByCoin;
                Bean<RoleMan>.Instance.SetCash(Net.role.cash - r.coinCost);
            });
        }

        public WaitResult<CommitResult> CommitSendMail(DataFriend friend, string text)
        {
            return Commit<TaskMailSend.Result>(new TaskMailSend(friend.id, text), null);
        }

        private WaitResult<CommitResult> Commit<T>(DravonixNetworkTaskBase task, Action<T> apply)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<T>(task, r =>
            {
                if (apply != null)
                {
                    apply(r);
                    if (OnFriendChange != null)
                    {
                        OnFriendChange();
                    }
                }
            }, null);
        }
    }
}

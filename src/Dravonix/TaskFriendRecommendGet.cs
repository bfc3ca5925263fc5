/*
 * Gets suggested players to befriend together with the current friends. Online, the
 * FriendRecommend reply supplies the suggestions and a list of friend ids with friend points. Each
 * point value is written into the matching local friend, and that friend is then added to the
 * Result. Offline, the task copies local friends and makes ten bot suggestions from random card
 * configs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskFriendRecommendGet : DravonixNetworkTaskBase
    {
        public class Result
        {
            public List<DataFriend> friend = new List<DataFriend>();
            public List<DataFriend> recommand = new List<DataFriend>();
        }

        public TaskFriendRecommendGet()
        { }

        public override void LocalDebugRun()
        {
            var result = new Result();

            result.friend.AddRange(Bean<GameData>.Instance.net.friend.Friends);

            // Each pass adds one bot, so the loop stops at exactly 10.
            while (result.recommand.Count < 10)
            {
                var conf = Rand.RandomSelect(Config.cards.Values);
                // The card has serial 0 and a randomly chosen config. The bot's id is that
                // config's id, so two bots can share an id when the same config is drawn twice.
                var card = new DataCard(0, conf.id, Rand.RandomInt(1, 21), 0, 0, 0, 0, 0, 0);
                var lastLoginTime = DateTime.Now - TimeSpan.FromHours(Rand.RandomInt(1, 24));
                // The bot's level is the player's level shifted by a random offset. A player at
                // level 2 with an offset of -3 gives a bot at level -1.
                var level = Bean<GameData>.Instance.net.role.level + Rand.RandomInt(-5, 5);
                var dfri = new DataFriend
                {
                	id = conf.id,
                    last_login_time = lastLoginTime,
                    level = level,
                    main_card = card,
                    type = DataFriend.Type.Bot,
                    rolename = card.Conf.name,
                };
                result.recommand.Add(dfri);
            }

            SetFinishAccept(result);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.FRIEND_RECOMMEND);
            Send(new FriendRecommend());
            EndCommit();
        }

        protected void OnFriendRecommend_Re(FriendRecommend_Re re)
        {
            var result = new Result();
            foreach (var f in re.recommends)
            {
                result.recommand.Add(NetDataUtil.ToFriend(f));
            }

            var data = Bean<GameData>.Instance;

            foreach (var f in re.friendids)
            {
                // Friend points are written into the local friend only when that id is known
                // locally; the lookup is then added to the Result as returned.
                if (data.net.friend[f.roleid] != null)
                    data.net.friend[f.roleid].friendpoint = f.friendpoint;
                result.friend.Add(data.net.friend[f.roleid]);
            }
            SetFinishAccept(result);
        }
    }
}

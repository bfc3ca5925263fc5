using System.Linq;
using LANRAREL.Common;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// Asks the server for a top list: the roles ranked by the list's kind, the first first.
    /// Without a server the role alone is ranked, by its own data.
    /// </summary>
    public class TaskTopList : DravonixNetworkTaskBase
    {
        private readonly ConfTopList conf;

        public TaskTopList(ConfTopList conf)
        {
            this.conf = conf;
        }

        public override void LocalDebugRun()
        {
            DataNet net = Bean<GameData>.Instance.net;
            int stars = net.dungeon.dungeons.Values.Sum(DataDungeonHistory.CountStars);
            SetFinishAccept(new RpcDataVector<GTopListItem>
            {
                new GTopListItem
                {
                    roleid = net.role.id, rolename = net.role.rolename ?? "", level = net.role.level, rank = 1,
                    value = conf.type == ConfTopList.TopListType.TOPLIST_TYPE_STAR ? stars : net.role.level,
                },
            });
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.TOP_LIST);
            Send(new TopList { toplistid = conf.id });
            EndCommit();
        }

        private void OnTopList_Re(TopList_Re re)
        {
            SetFinishAccept(re.items);
        }
    }
}

using System.Linq;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// Hands the server what the client changed on its own (GameData.localchange: the tutorials
    /// played, the team chosen). Once the server has it, it is the server's data: the change moves
    /// into GameData.net, unless it changed again meanwhile.
    /// </summary>
    public class TaskSyncLocalChange : DravonixNetworkTaskBase
    {
        private readonly GameData data = Bean<GameData>.Instance;
        private readonly DataTutorialHistory tutorials;
        private readonly DataRoleTeam team;

        public TaskSyncLocalChange()
        {
            tutorials = data.localchange.tutorials != null ? data.localchange.tutorials.Clone() : null;
            // A copy: the team screen changes the team in place.
            team = data.localchange.team != null ? NetDataUtil.ToTeamData(NetDataUtil.ToGTeam(data.localchange.team)) : null;
        }

        public bool HasChange
        {
            get { return data.HasRole && (tutorials != null || team != null); }
        }

        public override bool IsSilent
        {
            get { return true; }
        }

        public override void LocalDebugRun()
        {
            SetFinishAccept(null);
        }

        protected override void RemoteTaskBegin()
        {
            LocalChange change = new LocalChange { team = team != null ? NetDataUtil.ToGTeam(team) : new GTeam() };
            change.tutorials.AddRange((tutorials ?? data.net.tutorials).ids);
            BeginCommit(TransactionType.LOCAL_CHANGE);
            Send(change);
            EndCommit();
        }

        private void OnLocalChange_Re(LocalChange_Re re)
        {
            DataLocalChange local = data.localchange;
            if (tutorials != null)
            {
                data.net.tutorials = tutorials;
                // Tutorials are only ever added: as many as were sent means none since.
                if (local.tutorials != null && local.tutorials.ids.Count == tutorials.ids.Count)
                {
                    local.tutorials = null;
                }
            }
            if (team != null && local.team != null && local.team.teamindex == team.teamindex && local.team.cards.SequenceEqual(team.cards))
            {
                data.net.team = local.team;
                local.team = null;
            }
            SetFinishAccept(null);
        }
    }
}

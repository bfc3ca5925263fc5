using System;
using System.Collections;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The form for a new role: a name, one of the starting teams, an invite code.
    /// </summary>
    public class SceneCreateRole : UIScene
    {
        private UIInput roleName;
        private UIInput inviteCode;
        private UILabel teamLabel;
        private int team;
        private bool created;

        protected override void Build()
        {
            UiWidgets.Label(root, "Title", Locale.L("createrole.title"));
            roleName = UiWidgets.Input(root, "Name", "");
            teamLabel = UiWidgets.Label(root, "Team", "");
            for (int i = 0; i < Config.rolecreate.teams.Length; i++)
            {
                int index = i;
                UiWidgets.Button(root, "Team" + i, Locale.L("createrole.team", i + 1), () => SelectTeam(index));
            }
            inviteCode = UiWidgets.Input(root, "InviteCode", "");
            UiWidgets.Button(root, "Create", Locale.L("createrole.create"), () => created = true);
            SelectTeam(0);
        }

        private void SelectTeam(int index)
        {
            team = index;
            teamLabel.text = Locale.L("createrole.team.selected", index + 1);
        }

        /// <summary>
        /// Waits for the Create click, then hands the form's values on.
        /// </summary>
        public IEnumerator CreateRole(Action<string> name, Action<int> teamIndex, Action<string> code)
        {
            yield return LoadScene();
            created = false;
            while (!created)
            {
                yield return null;
            }
            name(roleName.value);
            teamIndex(team);
            code(inviteCode.value);
        }
    }

    /// <summary>
    /// The opening film of a new account; its end, or a Skip click, leads to the first fight, in
    /// the dungeon where everything begins, and that to the role's creation.
    /// </summary>
    public class GameStartFilm : GameState
    {
        private const float FilmLength = 5;

        protected override void OnEnterState(object[] parameters)
        {
            Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneStartFilm>.Instance, Play());
        }

        private IEnumerator Play()
        {
            float end = Time.time + FilmLength;
            while (Time.time < end && !Bean<SceneStartFilm>.Instance.skipped)
            {
                yield return null;
            }
            Bean<GameMan>.Instance.SwitchTo(GameStateType.Fight, new DataDungeon { dungeonId = Config.dungeonconst.dungeon_where_everything_begins, seed = Rand.RandomInt(0, int.MaxValue) });
        }
    }

    public class SceneStartFilm : UIScene
    {
        public bool skipped;

        protected override void Build()
        {
            skipped = false;
            UiWidgets.Label(root, "Film", Locale.L("startfilm.text"));
            UiWidgets.Button(root, "Skip", Locale.L("startfilm.skip"), () => skipped = true);
        }
    }
}

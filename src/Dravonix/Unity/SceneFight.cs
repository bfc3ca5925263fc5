using System;
using System.Collections;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The fight screen: the dungeon and the battle being fought, the buttons that give the
    /// dungeon up and start it again, and while the fight is a replay its mark and the step to
    /// play it again from (ReplayStep, ReplayFrom). The board is the engine's.
    /// </summary>
    public class SceneFight : UIScene
    {
        private UILabel dungeonLabel;
        private UILabel battleLabel;
        private UILabel replayLabel;
        private GameObject restart;
        private GameObject replayControls;
        private UIInput replayStepInput;
        private GUIFight gui;
        // The log that a replay plays; no log in a fight of the player's own.
        private DataFightLog replayLog;
        private Action<string, GameObject> checkpointListeners;

        protected override void Build()
        {
            dungeonLabel = UiWidgets.Label(root, "Dungeon", "");
            battleLabel = UiWidgets.Label(root, "Battle", "");
            replayLabel = UiWidgets.Label(root, "Replay", "");
            replayLabel.gameObject.SetActive(false);
            UiWidgets.Button(root, "GiveUp", Locale.L("fight.giveup"), DropAndLeaveDungeon);
            restart = UiWidgets.Button(root, "Restart", Locale.L("fight.restart"), () => Bean<GameMan>.Instance.GetState<GameFight>().RestartDungeon());
            replayControls = UiWidgets.Add(root, "ReplayControls");
            replayStepInput = UiWidgets.Input(replayControls, "ReplayStep", "0");
            UiWidgets.Button(replayControls, "ReplayFrom", Locale.L("fight.replay.from"), ReplayFrom);
            replayControls.SetActive(false);
            gui = root.AddComponent<GUIFight>();
            gui.Build();
        }

        public GUIFight GetGui()
        {
            return IsLoaded ? gui : null;
        }

        public void AddAnimationCheckpointListener(Action<string, GameObject> listener)
        {
            checkpointListeners += listener;
        }

        public void RemoveAnimationCheckpointListener(Action<string, GameObject> listener)
        {
            checkpointListeners -= listener;
        }

        public void AnimationCheckpoint(string name, GameObject go)
        {
            if (checkpointListeners != null)
            {
                checkpointListeners(name, go);
            }
        }

        /// <summary>
        /// Begins a fight in the dungeon with the team, of the given kind, and shows it; restart
        /// says the same dungeon is fought again.
        /// </summary>
        public void InitDungeon(DataDungeon dungeon, DataFightTeam team, bool restart, DataLocalFight.Type type)
        {
            LogMan.Log("SceneFight: {0} {1} fight in dungeon {2}", restart ? "restart the" : "begin a", type, dungeon.dungeonId);
            EndReplayMode();
            Show(Bean<FightServer>.Instance.Start(dungeon, team, type));
        }

        /// <summary>
        /// Takes the fight up from its record and shows it.
        /// </summary>
        public void RestoreDungeon(DataLocalFight fight)
        {
            LogMan.Log("SceneFight: take up the {0} fight in dungeon {1}", fight.type, fight.dungeon.dungeonId);
            EndReplayMode();
            Bean<FightServer>.Instance.Restore(fight);
            Show(fight);
        }

        /// <summary>
        /// The fight plays the log's actions from the step on, in place of the player's.
        /// </summary>
        public void SetReplayMode(DataFightLog log, int step)
        {
            replayLog = log;
            replayStepInput.value = step.ToString();
            replayLabel.text = Locale.L("fight.replay.mode", step, log.actions.Count);
            replayLabel.gameObject.SetActive(true);
            replayControls.SetActive(true);
            gui.StartReplay(log, step);
        }

        /// <summary>
        /// Plays the replay shown again, from the step typed; a step that it has not is told.
        /// </summary>
        private void ReplayFrom()
        {
            DataLocalFight fight = Bean<FightServer>.Instance.GetFight();
            int step;
            step = int.TryParse(replayStepInput.value, out step) ? step : -1;
            if (fight == null || replayLog == null)
            {
                return;
            }
            try
            {
                GameFight.BeginReplayFrom(new DataFightReplay { dungeon = fight.dungeon, team = fight.team, friend = fight.friend, log = replayLog }, step);
            }
            catch (DravonixException e)
            {
                Bean<GameMan>.Instance.ShowMessageFail(e.result);
            }
        }

        /// <summary>
        /// Gives the dungeon up: the fight ends and the main menu opens.
        /// </summary>
        public void DropAndLeaveDungeon()
        {
            GameFight state = Bean<GameMan>.Instance.GetState<GameFight>();
            if (state != null)
            {
                state.DropAndExitToMainMenu();
            }
        }

        private void EndReplayMode()
        {
            replayLog = null;
            replayLabel.gameObject.SetActive(false);
            replayControls.SetActive(false);
        }

        private void Show(DataLocalFight fight)
        {
            dungeonLabel.text = Locale.L("fight.dungeon", fight.dungeon.ConfDungeon.Name);
            // The first fight, before the role is made, cannot be given up.
            root.transform.Find("GiveUp").gameObject.SetActive(!fight.dungeon.ConfDungeon.WhereEverythingBegins);
            gui.BeginFight();
        }

        internal void ShowBattle(DataLocalFight fight)
        {
            battleLabel.text = Locale.L("fight.battle", fight.battle + 1, fight.dungeon.ConfDungeon.battles.Length);
            restart.SetActive(Bean<FightServer>.Instance.CanRestart());
        }
    }

    /// <summary>
    /// The result of a won fight: the stars, what it brought and the ranking, until Continue is
    /// clicked.
    /// </summary>
    public class SceneFightResult : UIScene
    {
        private GameObject panel;
        private UILabel dungeonLabel;
        private UILabel starsLabel;
        private UILabel roundsLabel;
        private UILabel moneyLabel;
        private UILabel levelLabel;
        private UILabel cardsLabel;
        private UILabel friendLabel;
        private UILabel rankLabel;
        private UILabel nextRankLabel;
        private WaitResult clicked;

        protected override void Build()
        {
            panel = UiWidgets.Add(root, "Result");
            UiWidgets.Label(panel, "Title", Locale.L("fightresult.title"));
            dungeonLabel = UiWidgets.Label(panel, "Dungeon", "");
            starsLabel = UiWidgets.Label(panel, "Stars", "");
            roundsLabel = UiWidgets.Label(panel, "Rounds", "");
            moneyLabel = UiWidgets.Label(panel, "Money", "");
            levelLabel = UiWidgets.Label(panel, "Level", "");
            cardsLabel = UiWidgets.Label(panel, "Cards", "");
            friendLabel = UiWidgets.Label(panel, "Friend", "");
            rankLabel = UiWidgets.Label(panel, "Rank", "");
            nextRankLabel = UiWidgets.Label(panel, "NextRank", "");
            UiWidgets.Button(panel, "Continue", Locale.L("fightresult.continue"), () => { if (clicked != null) clicked.SetFinish(); });
            panel.SetActive(false);
        }

        /// <summary>
        /// Shows the result and waits until Continue is clicked.
        /// </summary>
        public IEnumerator ShowFightResult(DataDungeon dungeon, DataFriend friend, DataFightResult result, int extraMoney,
            LevelUpTracker levelChange, CardPackTracker packChange, DungeonStarsTracker starChange, DungeonStatus stars,
            DataRankingItem rankMine, DataRankingItem rankOther)
        {
            yield return LoadScene();
            dungeonLabel.text = Locale.L("fight.dungeon", dungeon.ConfDungeon.Name);
            starsLabel.text = Locale.L(starChange.GotStars != DungeonStatus.DUNGEON_STATUS_NONE ? "fightresult.stars.new" : "fightresult.stars", DataDungeonHistory.CountStars(stars), DataDungeonHistory.CountStars(starChange.GotStars));
            roundsLabel.text = Locale.L("fightresult.rounds", result.rounds);
            moneyLabel.text = Locale.L("fightresult.money", extraMoney);
            levelLabel.text = levelChange.IsLevelUp ? Locale.L("fightresult.levelup", levelChange.newLevel) : "";
            string[] cards = packChange.newCards.ConvertAll(c => c.Conf != null ? c.Conf.name : c.id.ToString()).ToArray();
            cardsLabel.text = cards.Length > 0 ? Locale.L("fightresult.cards", string.Join(", ", cards)) : "";
            friendLabel.text = friend != null ? Locale.L("fightresult.friend", friend.Rolename) : "";
            rankLabel.text = rankMine != null && rankMine.rank > 0 ? Locale.L("fightresult.rank", rankMine.rank, rankMine.rounds) : "";
            nextRankLabel.text = rankOther != null && rankOther.rank > 0 ? Locale.L("fightresult.nextrank", rankOther.rank, rankOther.rolename, rankOther.rounds) : "";
            clicked = new WaitResult();
            panel.SetActive(true);
            yield return clicked.Wait();
            clicked = null;
        }
    }
}

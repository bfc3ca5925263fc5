/*
 * Decides which configured tutorial runs and plays it, one at a time. Each game-event trigger
 * leads into Trigger. Trigger scans Config.tutorials for a row that matches the event and subject,
 * has not already been shown if it is show-once, and whose script's Satisfy passes. It then starts
 * that row through Play as a coroutine, whose handle is kept in currentTutorial and whose row is
 * kept in playingTutorial. A running unforced or dungeon-list tutorial can be replaced by a forced
 * one. PlayRoutine loads the tutorial scene, runs the registered TutorialBase script, records the
 * row in local history and writes user data, and its finally clears the shared state. The class
 * also plays fight conversations and offers static bounds helpers used by the scripts.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Dravonix.Unity
{
    public class TutorialMan : Bean<TutorialMan>
    {
        /// <summary>
        /// Handle of the running coroutine; it can be broken without being set to null, so checks
        /// also test isBroken.
        /// </summary>
        private Co.Breaker currentTutorial;
        /// <summary>
        /// Row of the running tutorial; PlayRoutine clears it only when the ids match, so a
        /// finished or replaced run does not wipe its successor.
        /// </summary>
        private ConfTutorial playingTutorial;
        /// <summary>
        /// Dungeon recorded by SetCheckModulesBeforeTutorial, where 0 means none;
        /// TriggerBeforeDungeonTutorial consumes it once.
        /// </summary>
        private int clearedDungeon = 0;
        private bool triggerDisabled = false;

        /// <summary>
        /// The battle number serves as the conversation's trigger id. The conversation plays while
        /// the dungeon is uncleared, or every time when its row is marked repeat.
        /// </summary>
        public IEnumerator TriggerDungeonConversation (ConfFightConversation.FightConversationTrigger trigger, int dungeonId, int battle)
        {
            var conf = FindConversation(trigger, battle);
            if (conf != null) {
                if (!Bean<DungeonMan>.Instance.IsCleared(dungeonId) || conf.repeat) {
                    yield return PlayConversation(conf.id);
                }
            }
        }

        public IEnumerator PlayConversation (int id)
        {
            // The tutorial scene must be loaded before Begin, and End follows only once the whole
            // conversation has played.
            yield return Bean<UISceneMan>.Instance.LoadIfNeed(Bean<SceneTutorial>.Instance);
            Bean<SceneTutorial>.Instance.Begin();
            yield return Bean<SceneTutorial>.Instance.PlayWholeConversation(id);
            Bean<SceneTutorial>.Instance.End();
        }

        /// <summary>
        /// Returns the first match in the dictionary's iteration order, or null when none matches.
        /// </summary>
        static ConfFightConversation FindConversation (ConfFightConversation.FightConversationTrigger trigger, int trigger_id)
        {
            foreach (var pair in Config.fightcoversations) {
                ConfFightConversation conversation = pair.Value;
                if (conversation.trigger_type == trigger && conversation.trigger_id == trigger_id) {
                    return conversation;
                }
            }
            return null;
        }

        public bool Trigger (TutorialTrigger trigger, int subjectId, bool forced = true)
        {
            if (IsDisabled()) {
                return false;
            }
            foreach (var value in Config.tutorials.Values) {
                // A row fits when its trigger type matches and its subject id equals subjectId or
                // is 0 (any subject), when it is not a show-once row already in history, and when
                // its script's Satisfy passes; a type with no registered script counts as
                // satisfied.
                if (value.trigger_type == trigger && (value.trigger_subject_id == subjectId || value.trigger_subject_id == 0) &&
                    !(value.show_once && History.Contains(value)) &&
                    (!tutorials.ContainsKey(value.tutorial) || tutorials[value.tutorial].Satisfy())) {
                    // A running tutorial is broken and forgotten only when CanReplaceTutorial
                    // allows the new type.
                    if (playingTutorial != null && currentTutorial != null && !currentTutorial.isBroken && CanReplaceTutorial(playingTutorial.tutorial, value.tutorial)) {
                        currentTutorial.Break();
                        playingTutorial = null;
                        currentTutorial = null;
                    }

                    // If something is still running, this row is skipped and the scan goes on,
                    // since a later row may be allowed to replace it; true is returned only when a
                    // tutorial was started.
                    if (currentTutorial == null || currentTutorial.isBroken) {
                        Play(value, forced);
                        return true;
                    }
                }
            }
            return false;
        }

        public void TriggerBeforeDungeonTutorial ()
        {
            if (IsDisabled()) {
                return;
            }
            // Module-open messages for the dungeon recorded earlier are shown, and the record is
            // reset so they appear only once.
            if (clearedDungeon > 0) {
                ShowModuleOpenMessage();
            }
            clearedDungeon = 0;
            MapDungeon d = Bean<MapMan>.Instance.GetCurrentWorldDungeon();
            if (d != null) {
                Trigger(TutorialTrigger.TUTORIAL_TRIGGER_BEFORE_DUNGEON, d.dungeonid);
            }
        }

        public void TriggerAfterDungeonTutorial (int dungeonid)
        {
            if (IsDisabled()) {
                return;
            }
            Trigger(TutorialTrigger.TUTORIAL_TRIGGER_AFTER_DUNGEON, dungeonid);
        }

        public void TriggerSelectPartner (int dungeonid)
        {
            if (IsDisabled()) {
                return;
            }
            Trigger(TutorialTrigger.TUTORIAL_TRIGGER_SELECT_PARTNER, dungeonid);
        }

        public void TriggerOpenRegionMap (MapRegion region)
        {
            if (IsDisabled()) {
                return;
            }
            // Only the first uncleared dungeon of the region, in configured order, is used as the
            // subject.
            foreach (var dungeon in region.Conf.dungeon_ids) {
                if (!Bean<DungeonMan>.Instance.IsCleared(dungeon)) {
                    Trigger(TutorialTrigger.TUTORIAL_TRIGGER_OPEN_DUNGEON_LIST, dungeon);
                    break;
                }
            }
        }

        public IEnumerator TriggerBuffCast ()
        {
            if (IsDisabled()) {
                yield break;
            }
            DataFightCard leader = Bean<FightServer>.Instance.GetFightPlayer().GetCard(0);
            if (leader != null && leader.Conf.LeaderSkill != null) {
                foreach (var buff in Bean<FightServer>.Instance.GetFightPlayer().buffList) {
                    // Matches the leader's own buff (card index 0) on rounds that are positive
                    // multiples of its cooldown; with cooldown 3 that is rounds 3, 6, 9 and so on.
                    if (buff.cardIndex == 0 && buff.round > 0 && buff.round % buff.Conf.cooldown == 0 && buff.id == leader.Conf.LeaderSkill.buff_id) {
                        if (Trigger(TutorialTrigger.TUTORIAL_TRIGGER_CAST_LEADER_SKILL, Bean<FightServer>.Instance.GetDungeonId())) {
                            // After a start, this waits until the tutorial finishes before the
                            // remaining buffs are checked.
                            while (playingTutorial != null) {
                                yield return null;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerator TriggerEnterDungeon (int dungeonId)
        {
            // There is no IsDisabled check here because Trigger makes it itself.
            if (Trigger(TutorialTrigger.TUTORIAL_TRIGGER_ENTER_DUNGEON, dungeonId)) {
                while (playingTutorial != null) {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Replacement is allowed when an unforced tutorial is running and the new one is forced,
        /// or when a dungeon-list tutorial is running and the new one is neither a dungeon list nor
        /// unforced. Running NORMAL_SKILL_CAST with new BASIC_REMOVE gives true; with new
        /// UNFORCED_DUNGEON it gives false.
        /// </summary>
        bool CanReplaceTutorial (TutorialType playingType, TutorialType newType)
        {
            return IsUnforcedTutorial(playingType) && !IsUnforcedTutorial(newType) ||
                   playingType == TutorialType.TUTORIAL_TYPE_DUNGEON_LIST && newType != TutorialType.TUTORIAL_TYPE_DUNGEON_LIST && !IsUnforcedTutorial(newType);
        }

        bool IsUnforcedTutorial (TutorialType type)
        {
            return type == TutorialType.TUTORIAL_TYPE_UNFORCED_DUNGEON || type == TutorialType.TUTORIAL_TYPE_NORMAL_SKILL_CAST;
        }

        /// <summary>
        /// True while a forced tutorial is playing; false when nothing plays or the running one is
        /// unforced.
        /// </summary>
        public bool IsTutorialStopEscape ()
        {
            return playingTutorial != null && !IsUnforcedTutorial(playingTutorial.tutorial);
        }

        public void Play (ConfTutorial tutorial, bool forced = true)
        {
            // playingTutorial is set before the old run is broken, so whenever that run's finally
            // executes, its id check fails (unless it is the same row) and the new state is kept.
            playingTutorial = tutorial;
            if (currentTutorial != null) {
                currentTutorial.Break();
            }
            Co.Start(PlayRoutine(tutorial, forced), out currentTutorial);
        }

        public IEnumerator BreakCurrentTutorial ()
        {
            if (currentTutorial != null) {
                currentTutorial.Break();
            }
            yield return null;
        }

        IEnumerator PlayRoutine (ConfTutorial tutorial, bool forced = true)
        {
            try {
                // The loading lock is held only while the tutorial scene loads; the using block
                // releases it before the script runs.
                using (new UILoadingLock(new IUIStaticMessageItem(IUIStaticMessageItem.Reason.ForcedTutorial))) {
                    yield return Bean<UISceneMan>.Instance.LoadIfNeed(Bean<SceneTutorial>.Instance);
                }
                yield return GetTutorialRoutine(tutorial);

                // Reached only after the script's coroutine completes. The row goes into the local
                // history copy, even for types with no registered script, and user data is then
                // written.
                if (!History.Contains(tutorial)) {
                    LocalHistory.Add(tutorial);
                }
                Bean<UserMan>.Instance.WriteData();
            }
            finally {
                // An exception from a sub-coroutine is taken and logged as a warning, not
                // rethrown, so the state below is still cleared.
                Exception ex = Co.TakeSubCoroutineException();
                if (ex != null) {
                    LogMan.Warning("Exception thrown in tutorial: " + ex.Message + "\n" + ex.StackTrace);
                }
                if (playingTutorial != null && playingTutorial.id == tutorial.id) {
                    playingTutorial = null;
                    currentTutorial = null;
                }
                LogMan.Log("Tutorial Finish " + tutorial.id);
            }
        }

        IEnumerator GetTutorialRoutine (ConfTutorial conf)
        {
            LogMan.Log("Tutorial Start " + conf.id);
            Bean<SceneTutorial>.Instance.HideDocument();
            // A type with no registered script logs an error and finishes at once.
            if (tutorials.ContainsKey(conf.tutorial)) {
                yield return tutorials[conf.tutorial].Play(conf);
            }
            else {
                LogMan.Error("Cannot play tutorial: " + conf.tutorial + " on subject #" + conf.trigger_subject_id);
            }
        }

        /// <summary>
        /// Read-only view used for checks: local changes when they exist, otherwise the server's
        /// history.
        /// </summary>
        DataTutorialHistory History {
            get {
                GameData data = Bean<GameData>.Instance;
                return (data.localchange.tutorials != null) ? data.localchange.tutorials : data.net.tutorials;
            }
        }

        public DataTutorialHistory LocalHistory {
            get {
                GameData data = Bean<GameData>.Instance;
                // On first use, this stores a Clone of the server history in localchange, so later
                // Adds go to that local copy.
                return data.localchange.tutorials ?? (data.localchange.tutorials = data.net.tutorials.Clone());
            }
        }

        public void SetCheckModulesBeforeTutorial (int dungeon)
        {
            clearedDungeon = dungeon;
        }

        public void SetTutorialTriggerDisabled (bool disable)
        {
            triggerDisabled = disable;
        }

        /// <summary>
        /// Marks a running show-once tutorial as done before it finishes; TutorialUpgrade calls it
        /// right after the level-up, so leaving later does not replay the tutorial.
        /// </summary>
        public void Save ()
        {
            if (currentTutorial != null && playingTutorial != null
                && playingTutorial.show_once && !History.Contains(playingTutorial)) {
                LocalHistory.Add(playingTutorial);
                Bean<UserMan>.Instance.WriteData();
            }
        }

        private void ShowModuleOpenMessage ()
        {
            if (clearedDungeon > 0) {
                List<string> messages = new List<string>();
                // Adds one message for each access control that the recorded dungeon opens.
                foreach (var c in Config.accesscontrols.Values) {
                    if (c.dungeon_id == clearedDungeon) {
                        messages.Add(Locale.L("mainmenu.dungeonwin.open", c.module.ToLocaleName()));
                    }
                }
                if (messages.Count > 0) {
                    Bean<SceneMainMenu>.Instance.ShowAutoHideText(messages, 3);
                }
            }
        }

        private bool IsDisabled ()
        {
            // Triggers are off when disabled by flag, while the user is in block mode, or during a
            // fight replay.
            return triggerDisabled || Bean<UserMan>.Instance.IsInBlockMode || Bean<FightServer>.Instance.IsInReplay();
        }

        public static Bounds GetBounds (Transform obj, bool includeWidgets = true, bool includeColliders = true)
        {
            return GetBounds(new[] { obj }, includeWidgets, includeColliders);
        }

        public static Bounds GetBounds (IEnumerable<Transform> objs, bool includeWidgets = true, bool includeColliders = true)
        {
            // A null or empty input gives a zero-size box at the origin; null entries are skipped
            // below.
            if (objs == null || !objs.Any()) {
                return new Bounds();
            }
            var bounds = new List<Bounds>();
            if (includeWidgets) {
                bounds.AddRange(objs.Where(x => x != null).Select(x => NGUIMath.CalculateAbsoluteWidgetBounds(x)));
            }
            if (includeColliders) {
                bounds.AddRange(objs.Where(x => x != null)
                    .SelectMany(x => x.GetComponentsInChildren<Collider>())
                    .Select(c => c.bounds));
                bounds.AddRange(objs.Where(x => x != null)
                    .SelectMany(x => x.GetComponentsInChildren<Collider2D>())
                    .Select(c => c.bounds));
            }
            // Bounds is a struct, so each step merges into its own copy and returns it; the result
            // is the union of all widget and 3D and 2D collider boxes found in children, or a zero
            // box when there are none.
            return bounds.Any() ? bounds.Aggregate((b1, b2) => {
                b1.Encapsulate(b2);
                return b1;
            }) : new Bounds();
        }

        /// <summary>
        /// Registry of one shared script instance per tutorial type, using a custom key comparer; a
        /// type missing here passes Trigger's Satisfy check but only logs an error when played.
        /// </summary>
        private readonly Dictionary<TutorialType, TutorialBase> tutorials = new Dictionary<TutorialType, TutorialBase>(Singleton<TutorialTypeEqualityComparer>.Instance) {
            { TutorialType.TUTORIAL_TYPE_BASIC_REMOVE, new TutorialFightBasic() },
            { TutorialType.TUTORIAL_TYPE_FIRST_SKILL_CAST, new TutorialFirstSkillCast() },
            { TutorialType.TUTORIAL_TYPE_NORMAL_SKILL_CAST, new TutorialNormalSkillCast() },
            { TutorialType.TUTORIAL_TYPE_FIRST_TRAINING, new TutorialFirstTraining() },
            { TutorialType.TUTORIAL_TYPE_SECOND_TRAINING, new TutorialSecondTraining() },
            { TutorialType.TUTORIAL_TYPE_THIRD_TRAINING, new TutorialThirdTraining() },
            { TutorialType.TUTORIAL_TYPE_FOURTH_TRAINING, new TutorialFourthTraining() },
            { TutorialType.TUTORIAL_TYPE_FIFTH_TRAINING, new TutorialFifthTraining() },
            { TutorialType.TUTORIAL_TYPE_LEADER_SKILL_CAST, new TutorialLeaderSkillCast() },
            { TutorialType.TUTORIAL_TYPE_DUNGEON_LIST, new TutorialDungeonList() },
            { TutorialType.TUTORIAL_TYPE_SPECIAL_CELL_TYPE, new TutorialSpecialCellType() },
            { TutorialType.TUTORIAL_TYPE_SPECIAL_CELL_STATE, new TutorialSpecialCellState() },
            { TutorialType.TUTORIAL_TYPE_LOTTERY, new TutorialLottery() },
            { TutorialType.TUTORIAL_TYPE_CASH_TRIGGERED_LOTTERY, new TutorialCashTriggeredLottery() },
            { TutorialType.TUTORIAL_TYPE_COLUMN_REMOVE, new TutorialColumnRemove() },
            { TutorialType.TUTORIAL_TYPE_UPGRADE, new TutorialUpgrade() },
            { TutorialType.TUTORIAL_TYPE_DROP_BOTTOM, new TutorialDropBottom() },
            { TutorialType.TUTORIAL_TYPE_SUMMON, new TutorialSummon() },
            { TutorialType.TUTORIAL_TYPE_ACTIVITY, new TutorialActivity() },
            { TutorialType.TUTORIAL_TYPE_PARTNER, new TutorialPartner() },
            { TutorialType.TUTORIAL_TYPE_TEAM, new TutorialTeam() },
            { TutorialType.TUTORIAL_TYPE_WHOLE_TEAM, new TutorialWholeTeam() },
            { TutorialType.TUTORIAL_TYPE_CONTINUE_MISSION, new TutorialContinueMission() },
            { TutorialType.TUTORIAL_TYPE_ALERT, new TutorialAlert() },
            { TutorialType.TUTORIAL_TYPE_SELECT_ENEMY, new TutorialSelectEnemy() },
            { TutorialType.TUTORIAL_TYPE_TASK, new TutorialTask() },
            { TutorialType.TUTORIAL_TYPE_ENDLESS_SKILL, new TutorialEndlessSkill() },
            { TutorialType.TUTORIAL_TYPE_COLOR_OF_SLIME, new TutorialColorOfSlime() },
            { TutorialType.TUTORIAL_TYPE_MONSTER_TIPS, new TutorialMonsterTips() },
            { TutorialType.TUTORIAL_TYPE_UNFORCED_DUNGEON, new TutorialUnforcedDungeonList() },
        };
    }
}

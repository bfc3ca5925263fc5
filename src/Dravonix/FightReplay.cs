using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Dravonix
{
    /// <summary>
    /// Plays a replay forward without showing it.
    /// </summary>
    public static class FightReplayAdvancer
    {
        /// <summary>
        /// Begins the replay's fight afresh and does its actions before the step, as a simulation
        /// on the fight server; the fight as it is then, or null if the replay cannot be played
        /// that far. The fight server is left with no fight.
        /// </summary>
        public static DataLocalFight Simulate(DataFightReplay replay, int step)
        {
            FightServer server = Bean<FightServer>.Instance;
            if (server.IsInFight() || step < 0 || step > replay.log.actions.Count)
            {
                LogMan.Warning("FightReplayAdvancer: cannot play a replay of {0} actions to step {1}{2}", replay.log.actions.Count, step, server.IsInFight() ? " while a fight is going on" : "");
                return null;
            }
            DataLocalFight fight = null;
            try
            {
                fight = server.Start(replay.dungeon, replay.team, DataLocalFight.Type.LocaleSimulation);
                fight.friend = replay.friend;
                for (int i = 0; i < step; i++)
                {
                    server.DoAction(replay.log.actions[i]);
                }
            }
            catch (Exception e)
            {
                LogMan.Warning("FightReplayAdvancer: the replay stops before step {0}: {1}", step, e.Message);
                fight = null;
            }
            finally
            {
                server.Exit();
            }
            return fight;
        }
    }

    /// <summary>
    /// What the client finds wrong with a fight's replay, if anything.
    /// </summary>
    public class FightValidator
    {
        public enum Outcome
        {
            Valid,
            BadReplay,
            NoResult,
            UnknownAction,
            StarsOnLoss,
            RoundsOverMoves,
            CannotPlay,
            Desync,
        }

        public Outcome ValidationResult { get; private set; }
        public string ErrorReason { get; private set; }

        /// <summary>
        /// Checks in turn that the replay is whole, that the fight has a result, that every
        /// action is one the fight knows, that the result claims no stars for a loss nor more
        /// rounds than moves, that the whole replay plays, and that it plays through the states
        /// that its log recorded; the first fault found is kept.
        /// </summary>
        public void Validate(DataFightReplay replay)
        {
            ValidationResult = Outcome.Valid;
            ErrorReason = string.Empty;
            try
            {
                Global.Assert(replay != null, "no replay");
                replay.AssetValid();
            }
            catch (Exception e)
            {
                Fail(Outcome.BadReplay, e.Message);
                return;
            }
            DataFightResult result = replay.log.result;
            if (result == null)
            {
                Fail(Outcome.NoResult, "the fight has no result");
                return;
            }
            int moves = 0;
            for (int i = 0; i < replay.log.actions.Count; i++)
            {
                DataFightLogItem action = replay.log.actions[i];
                if (action is DataFightLogActionMoveCell)
                {
                    moves++;
                }
                else if (!(action is DataFightLogActionCastSkill || action is DataFightLogActionRevive || action is DataFightLogActionSelectTarget
                    || action is DataFightLogActionExplodeBombs || action is DataFightLogActionKillMonsters))
                {
                    Fail(Outcome.UnknownAction, string.Format("action {0} is a {1}", i, action == null ? "null" : action.GetType().Name));
                    return;
                }
            }
            if (!result.win && result.status != DungeonStatus.DUNGEON_STATUS_NONE)
            {
                Fail(Outcome.StarsOnLoss, string.Format("a loss with stars {0}", result.status));
                return;
            }
            if (result.rounds > moves)
            {
                Fail(Outcome.RoundsOverMoves, string.Format("{0} rounds in {1} moves", result.rounds, moves));
                return;
            }
            DataLocalFight played = FightReplayAdvancer.Simulate(replay, replay.log.actions.Count);
            if (played == null)
            {
                Fail(Outcome.CannotPlay, "the replay does not play to its end");
                return;
            }
            for (int i = 0; i < played.log.checksums.Count; i++)
            {
                if (!DataFightStateCheckSum.IsSame(replay.log.checksums.GetItemEx(i), played.log.checksums[i]))
                {
                    Fail(Outcome.Desync, string.Format("after {0} actions the fight plays to {1}, not {2}", i, played.log.checksums[i], replay.log.checksums[i]));
                    return;
                }
            }
        }

        private void Fail(Outcome outcome, string reason)
        {
            ValidationResult = outcome;
            ErrorReason = reason;
        }
    }

    public static class ClientFightValidator
    {
        public static FightValidator Validate(DataFightReplay replay)
        {
            var validator = new FightValidator();
            validator.Validate(replay);
            return validator;
        }
    }

    /// <summary>
    /// Keeps the faults found in the last fight, by the client and by the server; when the
    /// fight's record is complete, a fight with faults is written as a debug replay and
    /// uploaded. It keeps the replay of the player's last own fight too.
    /// </summary>
    public class FightDebugReplayRecorder
    {
        private DataLocalFight lastFight;
        private readonly List<string> errors = new List<string>();

        /// <summary>
        /// The replay of the last fight of the player's own that ended, or null.
        /// </summary>
        public DataFightReplay LastReplay { get; private set; }

        public void OnFightBegin(DataLocalFight fight)
        {
            lastFight = fight;
            errors.Clear();
        }

        public void OnFightExit(DataLocalFight fight)
        {
            lastFight = fight;
            if (fight.type == DataLocalFight.Type.Normal)
            {
                LastReplay = fight.SaveReplay();
            }
        }

        public void AddClientError(FightValidator.Outcome result, string reason)
        {
            if (result != FightValidator.Outcome.Valid)
            {
                errors.Add(string.Format("{0}: {1}: {2}", DataFightDebugReplay.Error.ClientValidation, result, reason));
            }
        }

        public void AddServerError(int flags, string message)
        {
            errors.Add(string.Format("{0}: {1}: {2}", DataFightDebugReplay.Error.ServerValidation, flags, message));
        }

        /// <summary>
        /// If faults were found in the last fight, writes it with them to the debug replay folder
        /// as replay_ROLE_DUNGEON_FIGHT.xml and uploads that file, and starts the faults of that
        /// fight afresh.
        /// </summary>
        public IEnumerator CompleteAndCheckLastReplay(long roleId)
        {
            if (errors.Count == 0 || lastFight == null)
            {
                yield break;
            }
            var debug = new DataFightDebugReplay
            {
                errors = new List<string>(errors),
                replay = lastFight.SaveReplay(),
            };
            debug.header.roleid = roleId;
            debug.header.dungeonid = lastFight.dungeon.dungeonId;
            debug.header.fightid = lastFight.dungeon.fightId;
            debug.header.time = DateTime.Now;
            errors.Clear();
            string file = Path.Combine(AppConfig.path.DebugReplayFolder, string.Format("replay_{0}_{1}_{2}.xml", roleId, debug.header.dungeonid, debug.header.fightid));
            byte[] written = null;
            try
            {
                Directory.CreateDirectory(AppConfig.path.DebugReplayFolder);
                var serializer = new XmlSerializer(typeof(DataFightDebugReplay), new[]
                {
                    typeof(DataFightLogActionCastSkill), typeof(DataFightLogActionMoveCell), typeof(DataFightLogActionRevive),
                    typeof(DataFightLogActionSelectTarget), typeof(DataFightLogActionExplodeBombs), typeof(DataFightLogActionKillMonsters),
                });
                using (StreamWriter writer = new StreamWriter(file))
                {
                    serializer.Serialize(writer, debug);
                }
                written = File.ReadAllBytes(file);
                LogMan.Warning("Fight {0} of dungeon {1} has faults, kept in {2}: {3}", debug.header.fightid, debug.header.dungeonid, file, string.Join("; ", debug.errors));
            }
            catch (Exception e)
            {
                LogMan.Warning("Fight {0} of dungeon {1} has faults ({2}), but it cannot be kept: {3}", debug.header.fightid, debug.header.dungeonid, string.Join("; ", debug.errors), e.Message);
            }
            if (written != null)
            {
                yield return Dravonix.Unity.GameLogSender.SendFightValidationFail(Path.GetFileName(file), written);
            }
        }
    }
}

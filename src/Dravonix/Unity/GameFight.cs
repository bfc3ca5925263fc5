/*
 * Game state for a fight. It starts a dungeon, restores an interrupted local fight, or plays a
 * replay from a given step, depending on the type of the first entry parameter. The dungeon field
 * remembers the current fight's dungeon, which RestartDungeon and CancelCurrentFight use. Static
 * entry points start replays or image fights from elsewhere. Win, Lose and DebugWin move to the
 * result state only during a normal fight.
 */
using System;
using System.Collections;

namespace Dravonix.Unity
{
    public class GameFight : GameState
    {
        /// <summary>
        /// Set by StartDungeon, RestoreDungeon (unfinished case) and ReplayDungeon;
        /// CancelCurrentFight sends a leave commit only when it is set.
        /// </summary>
        DataDungeon dungeon = null;

        protected override void OnEnterState(object[] parameters)
        {
            Bean<FightServer>.Instance.InitDebugListener(Singleton<FightDebugReplayRecorder>.Instance);

            if (parameters[0] is DataDungeon)
            {
                StartDungeon((DataDungeon)parameters[0], false);
            }
            else if (parameters[0] is DataLocalFight)
            {
                RestoreDungeon((DataLocalFight)parameters[0]);
            }
            else if (parameters[0] is DataFightReplay)
            {
                int step = 0;
                if (parameters.Length >= 2)
                {
                    // An optional second parameter is the replay start step; without it the replay
                    // starts at step 0.
                    step = (int)parameters[1];
                }
                ReplayDungeon((DataFightReplay)parameters[0], false, step);
            }
            else
            {
                LogMan.Warning("invalid fight param");
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
            }
        }

        /// <summary>
        /// A null replay is ignored. The step may range from 0 to the action count inclusive, so
        /// with 12 actions steps 0–12 pass and 13 throws. If the fight state is already active, the
        /// replay restarts in place.
        /// </summary>
        public static void BeginReplayFrom(DataFightReplay replay, int step)
        {
            if (replay != null)
            {
                replay.AssetValid();

                if (step < 0 || step > replay.log.actions.Count)
                {
                    throw new DravonixException(Result.ReplayFail_BeginStepOutOfRange);
                }

                GameFight state = Bean<GameMan>.Instance.GetState<GameFight>();
                if (state != null)
                {
                    state.RestartReplay(replay, step);
                }
                else
                {
                    Bean<GameMan>.Instance.SwitchTo(GameStateType.Fight, replay, step);
                }
            }
        }

        public static void BeginLocalFightFromImage(DataLocalFight localfight)
        {
            if (localfight != null)
            {
                // The type is changed before the state check, so it is set even when the request
                // is then ignored.
                localfight.type = DataLocalFight.Type.LocaleSimulation;
                GameFight state = Bean<GameMan>.Instance.GetState<GameFight>();
                if (state != null)
                {
                    return;    // 已经进入战斗 现有战斗未结束 忽略图片作战请求
                }
                else
                {
                    Bean<GameMan>.Instance.SwitchTo(GameStateType.Fight, localfight);
                }
            }
        }

        /// <summary>
        /// 副本中 扔了本次副本退出战斗, 进入主菜单
        /// </summary>
        public void DropAndExitToMainMenu()
        {
            // The main menu opens once the cancel finishes, whatever its result.
            CancelCurrentFight().OnFinish(delegate { Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu); });
        }

        public void RestartReplay(DataFightReplay replay, int step)
        {
            CancelCurrentFight().OnFinish(delegate(CommitResult result) { ReplayDungeon(replay, true, step); });
        }

        /// <summary>
        /// 副本中 重试该副本
        /// </summary>
        public void RestartDungeon()
        {
            // Does nothing unless FightServer is in a normal fight that allows restarting. A
            // restart exits the current fight and starts the same dungeon with restart set.
            Global.Assert(dungeon != null);
            if (Bean<FightServer>.Instance.IsInNormalFight() && Bean<FightServer>.Instance.CanRestart())
            {
                Bean<FightServer>.Instance.Exit();
                StartDungeon(dungeon, true);
            }
        }

        /// <summary>
        /// Always exits FightServer. A leave commit is sent only for a normal fight with a known
        /// dungeon; otherwise an already finished result holding null is returned, so OnFinish
        /// callbacks receive null.
        /// </summary>
        public WaitResult<CommitResult> CancelCurrentFight()
        {
            if (Bean<FightServer>.Instance.IsInNormalFight() && dungeon != null)
            {
                Bean<FightServer>.Instance.Exit();
                return Bean<DungeonMan>.Instance.CommitLeaveDungeon(dungeon.dungeonId);
            }
            else
            {
                Bean<FightServer>.Instance.Exit();
                return WaitResult<CommitResult>.CreateFinished(null);
            }
        }

        /// <summary>
        /// 副本 胜利
        /// </summary>
        public void Win()
        {
            if (Bean<FightServer>.Instance.IsInNormalFight())
            {
                Bean<GameMan>.Instance.SwitchTo(GameStateType.FightResult, new GameFightResult.CmdNormalFinish(win: true));
            }
        }

        /// <summary>
        /// 副本 失败
        /// </summary>
        public void Lose()
        {
            if (Bean<FightServer>.Instance.IsInNormalFight())
            {
                Bean<GameMan>.Instance.SwitchTo(GameStateType.FightResult, new GameFightResult.CmdNormalFinish(win: false));
            }
        }

        public void DebugWin(DataFightLog log, DungeonStatus stars)
        {
            if (Bean<FightServer>.Instance.IsInNormalFight())
            {
                Bean<GameMan>.Instance.SwitchTo(GameStateType.FightResult, new GameFightResult.CmdDebugFinish(win: true, stars: stars));
            }
        }

        void RestoreDungeon(DataLocalFight fight)
        {
            // A fight that already succeeded goes straight to the result state without rebuilding
            // the scene.
            if (fight.IsSuccess())
            {
                Bean<GameMan>.Instance.SwitchTo(GameStateType.FightResult, new GameFightResult.CmdNormalFinish(win: true));
            }
            else
            {
                dungeon = fight.dungeon;
                Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneFight>.Instance, RestoreDungeonTasks(fight));
            }
        }

        void StartDungeon(DataDungeon incomDungeon, bool restart)
        {
            dungeon = incomDungeon;
            DataFightTeam team = Bean<FightMan>.Instance.CreateFightTeam(dungeon);
            var tasks = StartDungeonTasks(dungeon, team, restart);
            if (restart)
            {
                // The restart path forces the switch; it is the one used by RestartDungeon and
                // RestartReplay while the fight scene is already up.
                Bean<UISceneMan>.Instance.ForceSwitchMainScene(Bean<SceneFight>.Instance, tasks);
            }
            else
            {
                Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneFight>.Instance, tasks);
            }
        }

        void ReplayDungeon(DataFightReplay replay, bool restart, int step)
        {
            dungeon = replay.dungeon;
            IEnumerator tasks = ReplayDungeonTasks(replay, restart, step);
            if (restart)
            {
                Bean<UISceneMan>.Instance.ForceSwitchMainScene(Bean<SceneFight>.Instance, tasks);
            }
            else
            {
                Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneFight>.Instance, tasks);
            }
        }

        IEnumerator StartDungeonTasks(DataDungeon dungeon, DataFightTeam team, bool restart)
        {
            // 初始化战斗场景
            Bean<SceneFight>.Instance.InitDungeon(dungeon, team, restart, DataLocalFight.Type.Normal);
            yield break;
        }

        IEnumerator RestoreDungeonTasks(DataLocalFight save)
        {
            // 初始化战斗场景
            Bean<SceneFight>.Instance.RestoreDungeon(save);
            yield break;
        }

        IEnumerator ReplayDungeonTasks(DataFightReplay replay, bool restart, int step)
        {
            // Step 0 builds the dungeon from its start. A later step simulates the replay up to
            // that step and restores the resulting snapshot; if Simulate returns null, no scene
            // state is set up.
            if (step == 0)
            {
                // 初始化战斗场景
                Bean<SceneFight>.Instance.InitDungeon(replay.dungeon, replay.team, restart, DataLocalFight.Type.Replay);
                Bean<SceneFight>.Instance.SetReplayMode(replay.log, step);
                yield break;
            }
            else
            {
                // Simulation requires that FightServer is not in a fight; the restart paths call
                // Exit before reaching here.
                Global.Assert(!Bean<FightServer>.Instance.IsInFight());
                DataLocalFight restore = FightReplayAdvancer.Simulate(replay, step);
                if (restore != null)
                {
                    restore.type = DataLocalFight.Type.Replay;
                    Bean<SceneFight>.Instance.RestoreDungeon(restore);
                    Bean<SceneFight>.Instance.SetReplayMode(replay.log, step);
                    yield break;
                }
            }
        }

    }

}

/*
 * Settles a finished fight. OnEnterState records win or loss and an optional debug star override,
 * then runs Tasks in the result scene. Tasks sends tutorial and pre-role fights straight to role
 * creation. For other fights it saves the replay, commits the finish to the server while trackers
 * capture level, card pack and star changes, runs client-side replay validation, and shows the
 * result UI for wins. It then builds a map command for the main menu from region and unlock facts
 * gathered before the commit. A rejected commit ends in a message box and a reboot.
 */
using System.Collections;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Dravonix.Unity
{
    /// <summary>
    /// 副本的战斗结果状态,记载了副本完成 与 战斗行为结束之后的结算事宜
    /// 这个状态历经后 副本被当做一次成功的战斗 记入角色数据完成相关任务 经验 和 收益
    /// 战斗行为结束后，副本挑战完成了，次数数据同步之后，之后提交服务器战斗最终状态等待相应
    /// </summary>
    public class GameFightResult : GameState
    {
        /// <summary>
        /// 命令: 正常输赢
        /// </summary>
        public class CmdNormalFinish
        {
            public readonly bool win;

            public CmdNormalFinish(bool win)
            {
                this.win = win;
            }
        }

        /// <summary>
        /// 命令: 测试面板模拟
        /// </summary>
        public class CmdDebugFinish
        {
            public readonly bool win;
            public readonly DungeonStatus stars;
            public CmdDebugFinish(bool win, DungeonStatus stars)
            {
                this.win = win;
                this.stars = stars;
            }
        }

        /// <summary>
        /// Come from the command passed to OnEnterState; a parameter of any other type leaves them
        /// unchanged.
        /// </summary>
        bool win;                       // 是否胜利
        bool isDebug;                   // 是否是测试面板结果
        DungeonStatus debugSetStars;    // 测试面板 强制认为的战斗结果

        /// <summary>
        /// Set only after the server accepts the finish commit; without it Tasks stops before the
        /// result UI and the main menu switch.
        /// </summary>
        bool commitSuccess;

        DataFightResult fightresult;
        DataDungeon dungeon;
        DataFriend friend;

        int dungeonId;

        MapRegion region;
        /// <summary>
        /// Gathered before the commit is sent, so they describe the map as it was before this fight
        /// was recorded.
        /// </summary>
        bool isClearNewDungeon;
        bool isUnlockNewRegion;
        MapDungeon nextDungeon;

        int extraMoney;
        LevelUpTracker levelChange;

        CardPackTracker packChange;

        DungeonStarsTracker starChange;
        DungeonStatus dungeonStatus;

        DataRankingItem rankMine;
        DataRankingItem rankOther;

        protected override void OnEnterState(object[] parameters)
        {
            if (parameters[0] is CmdNormalFinish)
            {
                CmdNormalFinish cmd = parameters[0] as CmdNormalFinish;
                win = cmd.win;
            }
            else if (parameters[0] is CmdDebugFinish)
            {
                CmdDebugFinish cmd = parameters[0] as CmdDebugFinish;
                win = cmd.win;
                isDebug = true;
                debugSetStars = cmd.stars;
            }


            Bean<UISceneMan>.Instance.SwitchMainScene(Bean<SceneFightResult>.Instance, Tasks());
        }

        IEnumerator Tasks()
        {
            // Pre-role fights and the starting dungeon skip the commit and validation entirely and
            // go to role creation.
            if (IsBeforeCreateRole())       // 首次教学不允许反机器外挂 炸掉记录 战斗系统必然和实际结果不符 通知服务器会出问题
            {
                Bean<FightServer>.Instance.Exit();
                Bean<GameMan>.Instance.SwitchTo(GameStateType.CreateRole);
                yield break;
            }

            // The replay is saved before the commit and before FightServer.Exit, while the local
            // fight data is still in place.
            DataFightReplay replay = Bean<GameData>.Instance.localfight.SaveReplay();

            Bean<SceneMiniUI>.Instance.OnMainSceneReadyToShow();        // 提前通知,UI可以消化一部分提交时间

            yield return CommitFinishDungeonAndGetResult();

            Bean<FightServer>.Instance.Exit();

            FightValidator validator = ClientFightValidator.Validate(replay); // 客户端检查
            Singleton<FightDebugReplayRecorder>.Instance.AddClientError(validator.ValidationResult, validator.ErrorReason);   // 现在不回报舞弊 要求服务器回报
            yield return Singleton<FightDebugReplayRecorder>.Instance.CompleteAndCheckLastReplay(Bean<GameData>.Instance.net.role.id);
            if (!commitSuccess)
            {
                yield break;
            }


            if (win && !dungeon.ConfDungeon.WhereEverythingBegins)
            {
                // 显示战斗结果详情
                yield return ShowResultUI();
            }

            SwitchToMainMenu();
            Bean<SceneFightResult>.Instance.DestroyScene();
        }

        /// <summary>
        /// For a win, the command depends on the map facts. For example, clearing dungeon 5 for the
        /// first time when the next dungeon is in another region gives the unlock-region command.
        /// In the same region it gives the region map with the next dungeon id, and on a repeat
        /// clear that id is 0. A loss shows the region map with no dungeon ids, or the activity
        /// list for activity regions.
        /// </summary>
        void SwitchToMainMenu()
        {
            object cmd;
            if (win)
            {
                if (isUnlockNewRegion)
                {
                    UIMapCommand.SetCurrentRegionCmd(null);
                    cmd = new GUIMapCmdUnlockRegion(region, nextDungeon.Region, dungeonId);
                }
                else if (region.IsActivity)
                {
                    cmd = new GUIMapCmdShowActivityDungeonList(region, dungeonId);
                }
                else
                {
                    cmd = new GUIRegionMap.Cmd(region,
                        isClearNewDungeon && nextDungeon != null ? nextDungeon.dungeonid : 0,
                        dungeonId, starChange);
                }
            }
            else
            {
                if (region.IsActivity)
                {
                    cmd = new GUIMapCmdShowActivityDungeonList(region, dungeonId);
                }
                else
                {
                    cmd = new GUIRegionMap.Cmd(region, 0, 0, null);
                }
            }
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, cmd);
        }

        /// <summary>
        /// True when no role exists yet, or when the local fight's dungeon is the configured
        /// starting dungeon.
        /// </summary>
        bool IsBeforeCreateRole()
        {
            if (!Bean<UserMan>.Instance.HasRole())
            {
                return true;
            }
            DataLocalFight fight = Bean<GameData>.Instance.localfight;
            if (fight.dungeon != null && fight.dungeon.dungeonId == Config.dungeonconst.dungeon_where_everything_begins)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Trackers are created just before the commit and stopped right after it, so they hold
        /// only the changes the commit produced. The debug override replaces only the cloned
        /// result's status; dungeonStatus always comes from the local star calculation.
        /// </summary>
        IEnumerator CommitFinishDungeonAndGetResult()
        {
            DataLocalFight localfight = Bean<GameData>.Instance.localfight;

            dungeon = localfight.dungeon;
            dungeonId = localfight.dungeon.dungeonId;
            friend = localfight.friend;

            region = Bean<MapMan>.Instance.GetRegionByDungeon(dungeonId);
            isClearNewDungeon = !Bean<DungeonMan>.Instance.IsCleared(dungeonId);
            nextDungeon = Bean<MapMan>.Instance.GetNextDungeon(dungeonId);

            // 本地模拟战斗结果
            fightresult = localfight.log.result.Clone();

            dungeonStatus = localfight.CalcStars();

            if (isDebug)
            {
                fightresult.status = debugSetStars;
            }

            isUnlockNewRegion = isClearNewDungeon && nextDungeon != null && (region.regionid != nextDungeon.regionid);

            levelChange = new LevelUpTracker();
            packChange = new CardPackTracker();
            starChange = new DungeonStarsTracker(dungeonId);

            long roleId = Bean<GameData>.Instance.net.role.id;

            // 提交副本 达到完成条件
            WaitResult<CommitResult> r = Bean<DungeonMan>.Instance.CommitFinishDungeon(dungeonId, localfight.dungeon.fightId, win, isDebug, localfight.log, fightresult);
            yield return r.Wait();

            levelChange.StopTrack();
            packChange.StopTrack();
            starChange.StopTrack();

            // Ranking, extra money and server validation failures are read only when the commit
            // returned a dungeon-finish result.
            if (r.Result.result is TaskDungeonFinish.Result)
            {
                var result = r.Result.result as TaskDungeonFinish.Result;
                rankMine = new DataRankingItem(result.rank);
                rankOther = new DataRankingItem(result.nextRank);
                extraMoney = result.extraMoney;

                if (!result.validationSuccess)
                {
                    Singleton<FightDebugReplayRecorder>.Instance.AddServerError(result.validationFlags, result.validationMessage);
                    yield return Singleton<FightDebugReplayRecorder>.Instance.CompleteAndCheckLastReplay(roleId);
                }
            }

            // A rejection asks for a reboot and leaves commitSuccess false, so Tasks stops after
            // validation.
            if (r.Result.type != CommitResult.Type.Accpet)
            {
                Bean<GameMan>.Instance.ShowMessageBoxAndReboot(Locale.L("fightresult.connectfail"));
                yield break;
            }

            commitSuccess = true;
        }

        IEnumerator ShowResultUI()
        {
            yield return Bean<SceneFightResult>.Instance.ShowFightResult(
                dungeon, friend, fightresult, extraMoney,
                levelChange, packChange, starChange, dungeonStatus,
                rankMine, rankOther);
        }
    }

}

/*
 * Runs the game's startup as one coroutine, handed to the scene manager when this state is
 * entered. Boot loads the entry scene, app and boot config, locale, global assets and the boot UI,
 * then signs in through the SDK; an exception there crashes and quits. StartUp then checks client
 * and resource updates, loads the downloaded config, picks a server, reads the local save,
 * connects, syncs with the server and switches to the next state; an exception there is shown to
 * the player before a reboot. A reboot flag is passed back from nested coroutines through
 * delegates, and the ReadResult and CommitHandler holders carry data between steps.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Serialization;

namespace Dravonix.Unity
{
    public class GameBootUp : GameState
    {
        // App.config 的格式
        const DravonixDataFormat AppConfigFormat = DravonixDataFormat.DATA_FORMAT_XML;

        /// <summary>
        /// Each service is fetched once, when the state object is constructed, and shared by all
        /// the coroutines below.
        /// </summary>
        readonly AppMan app = Bean<AppMan>.Instance;
        readonly GameMan game = Bean<GameMan>.Instance;
        readonly GameData data = Bean<GameData>.Instance;
        readonly UserMan user = Bean<UserMan>.Instance;
        readonly UISceneMan scene = Bean<UISceneMan>.Instance;

        protected override void OnEnterState(object[] parameters)
        {
            // The entry parameters are ignored; the whole boot runs as a single coroutine driven
            // by the scene manager.
            scene.ReleaseAndRun(BootUpTasks());
        }

        IEnumerator BootUpTasks()
        {
            using (new OProfiler("BootUpTasks"))
            {
                ////////// 引导初始化 /////////////

                yield return CrashOnException(Boot());

                /////////// 游戏初始化 ///////////
                using (new UILoadingLock(new IUIStaticMessageItem(IUIStaticMessageItem.Reason.GameState), true))
                {
                    // The loading lock stays up for all of StartUp, including nested update
                    // screens and dialogs, and its using block releases it even when
                    // RebootOnException rethrows.
                    yield return RebootOnException(StartUp());
                }
            }
        }

        /// <summary>
        /// The check sits in finally, so it runs when the wrapped coroutine completes and also when
        /// the enumerator is disposed early.
        /// </summary>
        IEnumerator CrashOnException(IEnumerator tasks)
        {
            try
            {
                yield return tasks;
            }
            finally
            {
                Exception e = Co.TakeSubCoroutineException();
                if (e != null)
                {
                    Os.CrashAndQuit(string.Format("Boot failed: {0}", e));
                    // Rethrowing after the crash request lets the failure propagate to the code
                    // running BootUpTasks instead of going on to StartUp.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Same wrapper as CrashOnException, but a failure is shown to the player and the game
        /// reboots instead of quitting.
        /// </summary>
        IEnumerator RebootOnException(IEnumerator tasks)
        {
            try
            {
                yield return tasks;
            }
            finally
            {
                Exception e = Co.TakeSubCoroutineException();
                if (e != null)
                {
                    game.ShowExceptionAndReboot(e);
                    throw e;
                }
            }
        }

        IEnumerator Boot()
        {
            AnalyzeLogMan.SendLog(AnalyzeLogMan.START_GAME);
            yield return Bean<SceneEnter>.Instance.LoadScene();
            yield return SceneFade.Instance.FadeOut();

            // App配置
            InitContext();

            // 游戏资源
            yield return ResourceUtils.ExtractResourceFiles();
            // This must run after the resource files are extracted and before the AppConfig.boot
            // flag below is read, because it fills AppConfig's static fields from the boot config
            // folder.
            LoadBootFiles();

            if (AppConfig.boot.instant_log)
            {
                Singleton<GameLogMan>.Instance.Init();
            }

            // 保存可能的 CrashReport
            CrashReportLog.SaveCrashReports();
            // Global assets are loaded only after the boot config is read, since their file list
            // comes from AppConfig.path.
            LoadGlobalAssets();


            // 游戏体验便利设置
            yield return LoadBootUI();

            // 第三方平台用户登陆
            yield return Bean<SDKMan>.Instance.LoginAndEnter();
        }

        // 经历服务端数据, 检查版本更新
        IEnumerator StartUp()
        {
            // Shared by the two delegates below; each nested coroutine can set it to true, and
            // StartUp checks it right after each one.
            bool needreboot = false;

            // 检查游戏客户端更新
            yield return CheckClientUpdate();

            // 检查资源内容更新
            yield return CheckResourceUpdate(delegate(bool o) { needreboot = o; });
            // A resource update that changed files triggers a reboot here, before
            // LoadExternalFiles reads the external folder.
            if (needreboot)
            {
                game.Reboot();
                yield break;
            }

            // 从已下载数据中加载额外数据
            // 客户端检查更新完毕后, 服务端Random数据源就确定了, 现在可以加载对应当前服务器 Random 生成的物品
            LoadExternalFiles();
            // Runs only after both locale and config have been loaded, so validation sees the
            // complete external data.
            ValidateConfigIfEnabled();          // 数据加载完并不代表数据就能用了

            // 获取账号鉴权信息
            if (AppConfig.boot.serverlist)
            {
                // 选择服务器节点
                yield return ChooseServerList();
            }
            else
            {
                // Without the selection dialog, the server index comes from SelectDefaultServer,
                // which depends on the test-server redirect set during the client update.
                AppConfig.server.choice = SelectDefaultServer();
            }

            SetupSDKAccount();

            // 读取本地数据并查看是否成功
            ReadResult readResult = ReadLocalData();

            // 初始化声道
            InitAudioSystem();

            // 连接服器
            SetupNetConnection();

            // 读取权威数据
            if (!data.HasRole || !data.localfight.CanRestore())
            {
                // The server sync is skipped only when a role exists and a local fight can be
                // restored; if either is missing, the login and sync run.
                yield return UpdateNetData(readResult);
            }

            // 处理角色状态，切入游戏主界面
            yield return HandleRoleStatusAndSwitchToGame(delegate(bool o) { needreboot = o; });
            // Set when the server rejected the request to leave a fight it still considered
            // active.
            if (needreboot)
            {
                game.Reboot();
                yield break;
            }
        }

        /// <summary>
        /// Lists the server names in a combo dialog and waits for it to close; the chosen index
        /// goes straight into AppConfig.server.choice.
        /// </summary>
        IEnumerator ChooseServerList()
        {
            yield return Bean<UiDialogMan>.Instance.ShowDialogCombo(
                Locale.L("bootup.dialog.selectserver"),
                Config.serverconst.server_list.Select(o => o.name).ToArray()).OnFinish(delegate(int o) { AppConfig.server.choice = o; }).Wait();
        }

        /// <summary>
        /// Returns the index of the first server whose test flag equals redirectToTestServer. For
        /// example, with [live(test=false), test(test=true)] and redirect on, it returns 1; with
        /// redirect off, it returns 0. If no server matches, or the list is empty, it falls back to
        /// 0.
        /// </summary>
        int SelectDefaultServer()
        {
            for (int i = 0; i < Config.serverconst.server_list.Length; i++)
            {
                ConfServer server = Config.serverconst.server_list[i];
                if (server.test && Bean<ResourceMan>.Instance.redirectToTestServer ||
                    !server.test && !Bean<ResourceMan>.Instance.redirectToTestServer)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// hasData is true only when ReadData returns without throwing. Otherwise the stored fight
        /// info is read first and then a fresh save is built, so a broken save never stops boot.
        /// </summary>
        ReadResult ReadLocalData()
        {
            using (new OProfiler("load data"))
            {
                ReadResult result = new ReadResult();
                try
                {
                    user.ReadData();                        // 没有存档时新建并加载新存档
                    result.hasData = true;
                }
                catch (Exception e)
                {
                    LogMan.Warning("Game save not found or broken: {0}", e);
                }
                // 没有存档时读取战斗记录, 将可能存在的战斗记录复制到内存里, 之后如果读io失败, 可以通过内存里的数据恢复一次以应急
                if (!result.hasData)
                {
                    try
                    {
                        // On failure fightInfo stays null, and LoginAndSyncServerData then sends
                        // dungeon and fight id 0.
                        result.fightInfo = user.ReadFightInfo();
                    }
                    catch (Exception e)
                    {
                        LogMan.Warning("fightinfo broken: {0}", e);
                    }
                }
                if (!result.hasData)
                {
                    // This comes after ReadFightInfo, so any stored fight record is already in
                    // memory before the new save is built.
                    user.BuildAndLoadNewSave();
                }
                return result;
            }
        }

        /// <summary>
        /// One CommitHandler is reused across attempts, and the loop repeats the whole login
        /// sequence for as long as the last commit was not accepted.
        /// </summary>
        IEnumerator UpdateNetData(ReadResult readResult)
        {
            CommitHandler h = new CommitHandler();
            do
            {
                yield return LoginAndSyncServerData(h, readResult);
            } while (!h.LastIsAccpeted);       // 登录流程特殊 中断数据同步流程不认为是错误
        }

        /// <summary>
        /// Chooses the next state. With no role it goes to the opening film, a restorable local
        /// fight resumes, and otherwise the main menu opens after clearing any server-side fight.
        /// </summary>
        IEnumerator HandleRoleStatusAndSwitchToGame(Action<bool> SetReboot)
        {
            // 先清理UI
            yield return SceneFade.Instance.FadeIn();

            if (!user.HasRole())
            {
                // 没有角色，创建角色
                game.SwitchTo(GameStateType.StartFilm);
            }
            else if (data.localfight.CanRestore())
            {
                // 战斗意外中断，恢复战斗
                game.SwitchTo(GameStateType.Fight, data.localfight);
            }
            else
            {
                // The server still records this role in a dungeon. Its leave request must be
                // accepted before the main menu opens; a rejection asks StartUp to reboot.
                if (data.net.IsServerInFight)
                {
                    // 国为已经经历了CommitLoginAndSyncRole,服务器会认为玩家已经在战斗中,此时需要主动告诉服务器取消战斗状态
                    var commit = Bean<DungeonMan>.Instance.CommitLeaveDungeon(data.net.server_in_fight_dungeon_id);
                    yield return commit.Wait();
                    if (!commit.Result.IsAccpeted)
                    {
                        SetReboot(true);
                        yield break;
                    }
                }
                game.SwitchTo(GameStateType.MainMenu, new GameMainMenu.CmdFromLogin());
            }
        }

        void InitContext()
        {
            app.InitAppConfigContext();
        }

        /// <summary>
        /// Clears all locale text before loading the boot locale, then reads AppConfig from XML in
        /// the boot config folder.
        /// </summary>
        void LoadBootFiles()
        {
            LocaleReader.Clear();
            LocaleReader.AddLocaleFromFolder(AppConfig.path.BootLocaleFolder);
            ConfigSerializer.ReadStaticFields(typeof(AppConfig),
                new[] { AppConfig.path.BootConfigFolder }, AppConfigFormat, false);
        }

        IEnumerator LoadBootUI()
        {
            yield return scene.LoadIfNeed(Bean<SceneMiniUI>.Instance);
        }

        /// <summary>
        /// External locale is added on top of the boot locale without clearing it. Config is read
        /// in the format named by the boot config, and listeners are notified only after loading
        /// and logging.
        /// </summary>
        private void LoadExternalFiles()
        {
            using (new OProfiler("LoadExternalFiles"))
            {
                using (new OProfiler("load locale"))
                {
                    LocaleReader.AddLocaleFromFolder(AppConfig.path.ExternalLocaleFolder);
                }

                using (new OProfiler("load config"))
                {
                    ConfigSerializer.ReadStaticFields(typeof(Config),
                        new[] { AppConfig.path.ExternalBinaryConfigFolder },
                        AppConfig.boot.configFormat, true);
                    LogMan.Log("config loaded, Rev = {0}, xml md5 = {1}",
                        Config.version.rev,
                        Config.version.gameLogic);
                    Config.BoradCastLoaded();
                }
            }
        }

        /// <summary>
        /// Skipped when auto update is off, the platform needs no update, or the SDK reports no
        /// client version. Otherwise it retries with a new AppUpdater each pass until an update
        /// succeeds, a redirect ends it, or the player quits.
        /// </summary>
        IEnumerator CheckClientUpdate()
        {
            if (!AppConfig.boot.auto_update_res    // 总禁用
                || !PlatformInfo.NeedUpdate        // 平台相关
                || string.IsNullOrEmpty(Bean<SDKMan>.Instance.ClientVersion))   // 发包前期, SDK返回的客户端版本号可能为空, 没有版本对应的文件, 应该跳过客户端更新
            {
                LogMan.Log("Skip client update: auto_update_res = {0}, platform.NeedUpdate = {1}, ClientVersion = {2}",
                    AppConfig.boot.auto_update_res,
                    PlatformInfo.NeedUpdate,
                    Bean<SDKMan>.Instance.ClientVersion);
                yield break;
            }

            UIUpdateMessageItem item = new UIUpdateMessageItem();
            using (new UILoadingLock(item, true))
            {
                while (true)
                {
                    AppUpdater updater = new AppUpdater(Bean<ResourceMan>.Instance.ResourceUrl);
                    item.SetUpdater(updater);

                    // An updater may already be failed on construction; it then skips the download
                    // and goes straight to the failure handling below.
                    if (!updater.IsFailed)
                    {
                        yield return updater.UpdateFromServer();
                    }

                    // A redirect is followed only once, because the flag is checked and then set.
                    // If the SDK says a client update is available, checking stops; otherwise the
                    // loop retries with the flag on.
                    if (updater.Redirect && !Bean<ResourceMan>.Instance.redirectToTestServer)
                    {
                        Bean<ResourceMan>.Instance.redirectToTestServer = true;
                        if (Bean<SDKMan>.Instance.IsClientUpdateAvailable)
                        {
                            yield break;
                        }
                        continue;
                    }

                    if (!updater.IsFailed)
                    {
                        yield break;
                    }

                    // A cancel by the player quits the app. Any other failure shows a message and
                    // then retries.
                    if (updater.Result == Result.UpdateFail_UserCanceled)
                    {
                        Os.UserQuit();
                    }
                    else
                    {
                        yield return Bean<GameMan>.Instance.ShowMessageFail(updater.Result).Wait();      // 忽略Rollback结果
                    }
                }
            }
        }

        /// <summary>
        /// Same retry loop as the client update, but without redirect handling. Every failure shows
        /// a message and retries, and success with any changed file requests a reboot through
        /// SetNeedReboot.
        /// </summary>
        IEnumerator CheckResourceUpdate(Action<bool> SetNeedReboot)
        {
            if (!AppConfig.boot.auto_update_res || !PlatformInfo.NeedUpdate)
            {
                LogMan.Log("Skip resource update: auto_update_res = {0}, PlatformInfo.NeedUpdate = {1}",
                    AppConfig.boot.auto_update_res,
                    PlatformInfo.NeedUpdate);
                yield break;
            }

            UIUpdateMessageItem item = new UIUpdateMessageItem();
            using (new UILoadingLock(item, true))
            {
                while (true)
                {
                    ResourceUpdater updater = new ResourceUpdater(AppConfig.path_context.external_folder, Bean<ResourceMan>.Instance.ResourceUrl);
                    item.SetUpdater(updater);

                    if (!updater.IsFailed)
                    {
                        yield return updater.UpdateFromServer();
                    }
                    if (!updater.IsFailed)
                    {
                        if (updater.HasFileChange)
                        {
                            SetNeedReboot(true);        // 如果有文件更新,重启以重新加载Random
                        }
                        yield break;
                    }

                    yield return Bean<GameMan>.Instance.ShowMessageFail(updater.Result).Wait();       // 忽略Rollback结果
                }
            }
        }

        /// <summary>
        /// fightInfo is filled only when the save could not be read; otherwise it stays null.
        /// </summary>
        class ReadResult
        {
            public bool hasData;
            public DataLocalFightInfo fightInfo;
        }

        /// <summary>
        /// Remembers the type and return code of the most recent commit it awaited, so callers can
        /// branch after each yield.
        /// </summary>
        class CommitHandler
        {
            CommitResult.Type lastResult;
            int lastRetcode;
            public bool LastIsAccpeted { get { return lastResult == CommitResult.Type.Accpet; } }
            public int LastRetcode { get { return lastRetcode; } }

            /// <summary>
            /// Throws when the task or its result is null. Otherwise it stores the result type and
            /// retcode once the task finishes.
            /// </summary>
            public IEnumerator Commit(WaitResult<CommitResult> task)
            {
                if (task == null)
                {
                    throw new NullReferenceException("CommitHandler.Commit() task is null");
                }

                yield return task.Wait();

                if (task.Result == null)
                {
                    throw new NullReferenceException("CommitHandler.Commit() task.Result is null");
                }

                lastResult = task.Result.type;
                lastRetcode = task.Result.retcode;
            }
        }

        /// <summary>
        /// Syncs time, then logs in. On a rejected login, retcode 10018 asks the player whether to
        /// force the login and 10038 forces it without asking; other codes return with the
        /// rejection left in the handler, so UpdateNetData runs the sequence again.
        /// </summary>
        private IEnumerator LoginAndSyncServerData(CommitHandler handler, ReadResult readResult)
        {
            Global.Assert(handler != null && readResult != null);

            // With no stored fight info, both ids are 0.
            int dungeonid = readResult.fightInfo != null ? readResult.fightInfo.dungeonid : 0;
            int fightid = readResult.fightInfo != null ? readResult.fightInfo.fightid : 0;

            yield return handler.Commit(Bean<TimeMan>.Instance.CommitSyncTime());             // 同步时间不能放到后面,战斗恢复需要时间
            if (!handler.LastIsAccpeted)
            {
                yield break;
            }
            yield return handler.Commit(Bean<UserMan>.Instance.CommitLoginAndSyncRole(dungeonid, fightid));
            if (!handler.LastIsAccpeted)
            {
                // 登录服务器后,角色已经在战斗中,强制把人拉出战斗可能导致客户端与服务器战斗记录不一致
                // 如果征询玩家意见,无论玩家选择直接退出游戏 还是 重新连接服务器并且强制连接,这两个做法都会导致人踢出战斗
                // 可是踢人流程执行不完全,导致玩家不满(玩家退出游戏 或 需要重新登录),还可能导致客户端在不明状态
                // 所以这里直接踢人,然后给挨揍玩家正确的提示 (当前逻辑是在子调用函数里显示对应的弹框)
                bool kick = false;
                if (handler.LastRetcode == 10018)
                {
                    var waitKick = Bean<UiDialogMan>.Instance.ShowDialogYesNo(Locale.L("bootup.dialog.login.kickuser.indungeon"));
                    yield return waitKick.Wait();
                    kick = waitKick.Result;
                }
                else if (handler.LastRetcode == 10038)
                {
                    kick = true;
                }

                if (kick)
                {
                    // The forced login's result overwrites the handler, so UpdateNetData stops
                    // looping only if this one was accepted.
                    yield return handler.Commit(Bean<UserMan>.Instance.CommitForceLoginAndSyncRole());
                    if (!handler.LastIsAccpeted)
                    {
                        yield break;    // 这个登录将强制踢人, 必定能成功
                    }
                }
            }
        }

        void ValidateConfigIfEnabled()
        {
            if (AppConfig.validation.validate_resource)
            {
                new ResourceValidation().ValidateConfigs();
            }
        }

        /// <summary>
        /// Reads the selected server and Config.serverconst, so it must run after server selection
        /// and after LoadExternalFiles. The user manager's OnConnectServer is passed in as the
        /// connect callback.
        /// </summary>
        static void SetupNetConnection()
        {

            Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(
                                            AppConfig.server.GetSelectedServer(),
                                            IdentityMan.ClientIdentity,
                                            Bean<SDKMan>.Instance.Channel,
                                            Bean<SDKMan>.Instance.OS,
                                            Bean<SDKMan>.Instance.Uid,
                                            Bean<SDKMan>.Instance.Token,
                                            Bean<SDKMan>.Instance.UserName,
                                            Config.serverconst.server_status_url,
                                            Bean<UserMan>.Instance.OnConnectServer));
        }

        void SetupSDKAccount()
        {
            user.SetAccontId(Bean<SDKMan>.Instance.Uid);
        }

        /// <summary>
        /// Marks every global asset file first, then makes a single LoadAndUnload call for all of
        /// them.
        /// </summary>
        void LoadGlobalAssets()
        {
            // 加载全局插件
            string[] plugins = AppConfig.path.GetGlobalAssetFiles();
            foreach (string plugin in plugins)
            {
                Bean<ResourceMan>.Instance.MarkAllocGlobal(plugin, ResourceMan.Reason.BootGlobal);
            }
            Bean<ResourceMan>.Instance.LoadAndUnload();
        }

        void InitAudioSystem()
        {
            AudioTrackPlayer.Instance.Init();
        }
    }
}

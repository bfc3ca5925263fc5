/*
 * Holds the signed-in SDK account and runs login, SDK callbacks and payment billing on top of
 * SDKExternInterface. OnInit must run first: it creates the interface and the pending-payment
 * table, then reads channel, version and OS. The LoginAndEnter coroutine initializes the SDK for a
 * positive Channel, waits until Login or a login callback finishes loginWait, then caches module
 * flags that gate the interface's features. Native code reports through OnCallback with
 * colon-separated messages that finish the init and login waits, trigger reboots, or turn a pay
 * result into a delayed server billing commit, retried up to six times while no payment record is
 * found.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravonix.Unity
{
    /// <summary>
    /// Singleton reached as Bean&lt;SDKMan&gt;.Instance, including from SDKExternInterface.
    /// </summary>
    public class SDKMan : Bean<SDKMan>
    {
        #region OS

        /// <summary>
        /// GetOSInfo sets OS to ios_official, ios_jailbreak, android or windows.
        /// </summary>
        public const string OS_IOS_OFFICIAL = "ios_official";
        public const string OS_IOS_JAILBREAK = "ios_jailbreak";
        public const string OS_IOS_INHOUSE = "ios_inhouse";

        public const string OS_ANDROID = "android";
        public const string OS_WINDOWS = "windows";

        #endregion

        #region request params

        /// <summary>
        /// Read from SDKExternInterface.GetChannelID in OnInit; 0 means no SDK, and LoginAndEnter
        /// skips SDK setup for it.
        /// </summary>
        public int Channel { get; private set; }
        /// <summary>
        /// Uid, Token and UserName start empty and are filled by a successful login callback; a
        /// non-empty Uid is what lets a later login callback detect a user change.
        /// </summary>
        public string Uid { get; private set; }
        public string Token { get; private set; }
        public string UserName { get; private set; }
        public string OS { get; private set; }
        public string ClientVersion { get; private set; }

        /// <summary>
        /// Set to true by LogoutAndReboot(true) before a reboot, then used by the next Login call,
        /// which resets it to false.
        /// </summary>
        public bool SkipLoginIfPossible { get; private set; }

        /// <summary>
        /// Traced examples: Android on channel 0 gives "android_nosdk"; a channel with no name
        /// gives just the OS; an official iOS build gives "ios_official" on any channel; an
        /// in-house iOS build on channel 0 gives "ios_inhouse_nosdk"; another iOS build on channel
        /// 0 gives "ios_jailbreak_nosdk".
        /// </summary>
        public string ClientName
        {
            get
            {
                if (string.IsNullOrEmpty(PlatformName))
                {
                    return OS;
                }
                else if (OS == OS_IOS_OFFICIAL)
                {
                    return OS;
                }
                else
                {
                    if (sdkInterface.IsInhouse)
                    {
                        return "ios_inhouse_" + PlatformName;
                    }
                    else
                    {
                        return OS + "_" + PlatformName;
                    }
                }
            }
        }

        #endregion

        #region callback params and methods

        /// <summary>
        /// The null check covers calls made before OnInit has created the interface.
        /// </summary>
        public bool HasUser { get { return sdkInterface != null && sdkInterface.HasUser; } }

        /// <summary>
        /// initWait is finished by an init callback, or set to null when native init fails;
        /// loginWait is recreated on each LoginAndEnter run and finished by Login or a login
        /// callback. OnCallback ignores messages while the matching wait is null.
        /// </summary>
        private WaitResult<bool> initWait;
        private WaitResult<bool> loginWait;

        /// <summary>
        /// These flags default to false and are only set in LoginAndEnter after a successful SDK
        /// login, so on channel 0 they stay false and every gated feature does nothing.
        /// </summary>
        public bool IsUserCenterAvailable { get; private set; }

        public bool IsToolbarAvailable { get; private set; }

        public bool IsLogoutAvailable { get; private set; }

        public bool IsSwitchUserAvailable { get; private set; }

        public bool IsClientUpdateAvailable { get; private set; }

        public bool IsCommunityAvailable { get; private set; }

        public bool IsGameCenterAvailable { get; private set; }

        public bool IsExitPageAvailable { get; private set; }
        #endregion

        /// <summary>
        /// Order matters: sdkInterface must exist before GetChannelID, GetVersion and GetOSInfo
        /// run, and payments must exist before Pay calls CreatePayment.
        /// </summary>
        public override void OnInit()
        {
            sdkInterface = new SDKExternInterface();
            payments = new Dictionary<string, Payment>();

            SkipLoginIfPossible = false;
            initWait = new WaitResult<bool>();

            Uid = string.Empty;
            Token = string.Empty;
            UserName = string.Empty;

            Channel = sdkInterface.GetChannelID();
            ClientVersion = sdkInterface.GetVersion();
            OS = GetOSInfo();

            LogMan.Log("Client version:" + ClientVersion + "-" + Version.revision + "-" + Version.branch);
        }

        /// <summary>
        /// Recomputed from Channel on every read; null when the channel has no entry in the
        /// interface's name table.
        /// </summary>
        public string PlatformName
        {
            get
            {
                return sdkInterface.GetPlatformName(Channel);
            }
        }

        public bool IsShopCashEnabled
        {
            get
            {
                //android channel, CASHCLUB is force to disabled
                //other IOS channel, CASHCLUB is controlled by server setting
                return Config.env.enable_shopcash && !(PlatformInfo.Platform == Platform.Android);
            }
        }

        /// <summary>
        /// Coroutine that holds the entry scene until the player clicks to log in. With an SDK it
        /// runs setup, registers Login as the click handler and waits on loginWait, rebooting
        /// through SDKInitFail on a false result; without one the click alone finishes the wait.
        /// </summary>
        public IEnumerator LoginAndEnter()
        {
            // Recreated on each run before the click handler is set, so Login and OnCallback
            // finish this run's wait.
            loginWait = new WaitResult<bool>();

            if (Channel > 0)
            {
                yield return SetupSDK();

                Bean<SceneEnter>.Instance.SetClickToLogin(Login);
                yield return loginWait.Wait();

                if (!loginWait.Result)
                {
                    SDKInitFail();
                    yield break;
                }

                // Queried only after login succeeds; each module is asked once and the answers
                // gate the interface wrappers until the next run.
                IsUserCenterAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_USERCENTER);
                IsToolbarAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_TOOLBAR);
                IsLogoutAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_LOGOUT);
                IsSwitchUserAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_SWITCHUSER);
                IsClientUpdateAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_UPDATE);
                IsCommunityAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_COMMUNITY);
                IsGameCenterAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_GAMECENTER);
                IsExitPageAvailable = sdkInterface.GetModuleAvailability(SDKExternInterface.SDKModule.MODULE_EXITPAGE);

                // HideToolbar does nothing when the toolbar module is unavailable, so this is safe
                // to call for every channel.
                HideToolbar();

                Bean<SceneEnter>.Instance.Finish();
            }
            else
            {
                // if there is no sdk, just goto game, with no need to login
                Bean<SceneEnter>.Instance.SetClickToLogin(() => { if (loginWait != null) loginWait.SetFinish(true); });
                yield return loginWait.Wait();
                Bean<SceneEnter>.Instance.Finish();
            }

            // send login log
            AnalyzeLogMan.SendLog(AnalyzeLogMan.LOGIN);
        }

        /// <summary>
        /// Only iOS has an init handshake. Native init returns 0 for done, a negative value for
        /// failure and a positive value for in progress; a negative code sets initWait to null so
        /// setup ends without waiting, and only the positive case waits for the init callback,
        /// rebooting through SDKInitFail if it reports failure.
        /// </summary>
        private IEnumerator SetupSDK()
        {
            if (sdkInterface.IsIPhone)
            {
                // DCM-6623, jb store enter network error, due to skip login if possible, access error without uid
                if (Channel != (int)SDKExternInterface.SDK.SDK_ITOOLS || !SkipLoginIfPossible)
                {
                    LogMan.Log("SDK Init");

                    initWait = new WaitResult<bool>();
                    if (sdkInterface.IsIPhone)
                    {
                        try
                        {
                            int ret = sdkInterface.Init();
                            if (ret == 0) // init success
                            {
                                yield break;
                            }
                            else if (ret < 0) // init fail
                            {
                                initWait = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogMan.Error("SDK Error Init:" + ex);

                            yield break;
                        }
                    }

                    // The IsFinished check skips the wait when the init callback has already
                    // finished initWait.
                    if (initWait != null && !initWait.IsFinished)
                    {
                        yield return initWait.Wait();
                        if (!initWait.Result)
                        {
                            SDKInitFail();
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click handler: a true return leaves loginWait pending for the login callback, while
        /// false or an exception finishes it as failed. SkipLoginIfPossible applies to this one
        /// attempt and is then cleared.
        /// </summary>
        private void Login()
        {
            LogMan.Log("SDK Login");

            try
            {
                bool ret = sdkInterface.Login(SkipLoginIfPossible);
                SkipLoginIfPossible = false;
                if (!ret)
                {
                    loginWait.SetFinish(false);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error Login:" + ex);
                loginWait.SetFinish(false);
            }
        }

        #region callbacks

        /// <summary>
        /// Messages are split on ':' and need at least two fields, so a bare "logout" is ignored,
        /// and a value containing ':' would shift the later fields. Handled shapes: init:result,
        /// login:result:field:uid:token[:name] (field 2 unused here), reboot:..., logout:...,
        /// pay:result:order:serial, showMessage:key.
        /// </summary>
        public void OnCallback(string msg)
        {
            LogMan.Log("SDK:" + msg);
            if (msg == null)
            {
                return;
            }

            var result = msg.Split(':');
            if (result.Length >= 2)
            {
                if (result[0] == SDKExternInterface.METHOD_INIT)
                {
                    if (initWait != null)
                    {
                        initWait.SetFinish(result[1] == SDKExternInterface.RESULT_SUCCESS);
                    }
                }
                else if (result[0] == SDKExternInterface.METHOD_LOGIN)
                {
                    if (loginWait != null)
                    {
                        if (result[1] == SDKExternInterface.RESULT_SUCCESS && result.Length >= 5)
                        {
                            // A change is only detected when a user was already signed in: a first
                            // login with an empty Uid never reboots, while a different uid or
                            // token afterwards stores the new values and then restarts through
                            // LogoutAndReboot(true).
                            bool userChanged = !string.IsNullOrEmpty(Uid) && (Uid != result[3] || Token != result[4]);
                            Uid = result[3];
                            Token = result[4];
                            UserName = result.Length >= 6 ? result[5] : string.Empty;

                            if (userChanged)
                            {
                                Co.Start(LogoutAndReboot(true));
                            }
                        }

                        // Traced: "login:success:7:u1:t1" has five fields and finishes true;
                        // "login:success:7" has three and finishes false; "login:cancel" finishes
                        // true.
                        loginWait.SetFinish(result[1] == SDKExternInterface.RESULT_SUCCESS && result.Length >= 5 || result[1] == SDKExternInterface.RESULT_CANCEL);
                    }
                }
                else if (result[0] == SDKExternInterface.METHOD_REBOOT || result[0] == SDKExternInterface.METHOD_LOGOUT)
                {
                    // reboot passes true, so the next login may skip its prompt; logout passes
                    // false.
                    Co.Start(LogoutAndReboot(result[0] == SDKExternInterface.METHOD_REBOOT));
                }
                else if (result[0] == SDKExternInterface.METHOD_PAY && result.Length >= 4)
                {
                    CommitPayment(result[1], result[2], result[3]);
                }
                else if (result[0] == SDKExternInterface.METHOD_SHOWMESSAGE && result.Length >= 2)
                {
                    ShowMessage(result[1]);
                }
            }
        }

        /// <summary>
        /// Cancels any running fight and waits for that cancel commit before disconnecting and
        /// rebooting.
        /// </summary>
        private IEnumerator LogoutAndReboot(bool skip)
        {
            GameFight fight = Bean<GameMan>.Instance.GetState<GameFight>();
            if (fight != null)
            {
                WaitResult<CommitResult> wait = fight.CancelCurrentFight();
                if (wait != null)
                {
                    yield return wait.Wait();
                }
            }

            SkipLoginIfPossible = skip;

            Bean<NetworkMan>.Instance.Disconnect(); // disconnect network before reboot
            Bean<GameMan>.Instance.Reboot();
        }

        /// <summary>
        /// Only serials registered by CreatePayment are handled. success or ordered with a numeric
        /// order id starts a billing commit after PAYMENT_FIRST_DELAY seconds, locking the UI only
        /// for success; a non-numeric order id and cancel just drop the entry; fail shows an error.
        /// </summary>
        private void CommitPayment(string result, string order, string serial)
        {
            if (payments.ContainsKey(serial))
            {
                if (result == SDKExternInterface.RESULT_SUCCESS || result == SDKExternInterface.RESULT_ORDERED)
                {
                    long orderid = 0;
                    if (long.TryParse(order, out orderid))
                    {
                        Payment pay = payments[serial];
                        pay.orderid = orderid;
                        pay.success = true;

                        CommitBilling(
                        new TaskBilling(Uid, Channel, SDKExternInterface.COMMON_APPID, pay.serial, orderid, pay.amount, pay.serverid, pay.ext),
                        OnBillingConfirmed, OnBillingRejected(pay), PAYMENT_FIRST_DELAY, result == SDKExternInterface.RESULT_SUCCESS);
                    }
                }
                else if (result == SDKExternInterface.RESULT_FAIL)
                {
                    OnBillingFailed();
                }

                // Removed whatever the result, so a repeated callback for the same serial does
                // nothing; the Payment object lives on in the rejection closure, which keeps its
                // retry count and order id.
                payments.Remove(serial);
            }
        }

        /// <summary>
        /// The callback key is appended to "mainmenu.sdk." and localized, e.g. showMessage:net
        /// looks up mainmenu.sdk.net.
        /// </summary>
        private void ShowMessage(string msg)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.sdk." + msg));
        }

        /// <summary>
        /// Empties the account fields so the login after a reboot is not treated as a user change.
        /// </summary>
        public void ClearDataBeforeReboot()
        {
            Uid = string.Empty;
            Token = string.Empty;
            UserName = string.Empty;
        }
        #endregion

        #region payment & billing system

        /// <summary>
        /// Seconds. The first commit waits 13 s; each retry after a no-record rejection waits
        /// PAYMENT_DELAY times the retry number, so 5, 10, 15, 20, 25 and 30 s across at most six
        /// retries, seven commits in all.
        /// </summary>
        private const int PAYMENT_FIRST_DELAY = 13;
        private const int PAYMENT_DELAY = 5;
        private const int PAYMENT_MAX_QUERY_COUNT = 6;

        /// <summary>
        /// Pending order kept by serial: trycount counts retries, orderid comes from the pay
        /// callback, and success marks that a success or ordered result arrived.
        /// </summary>
        private class Payment
        {
            public string serial;
            public int amount;
            public string ext;
            public int trycount;
            public long orderid;
            public int serverid;
            public bool success;
        }

        private Dictionary<string, Payment> payments;

        /// <summary>
        /// Replaces any existing entry with the same serial.
        /// </summary>
        public void CreatePayment(string serial, int amount, string extra, int serverid)
        {
            payments[serial] = new Payment { serial = serial, amount = amount, ext = extra, serverid = serverid };
        }

        /// <summary>
        /// Starts the delayed commit as a coroutine and returns its wait, which callers here
        /// ignore; both callbacks are required.
        /// </summary>
        WaitResult<CommitResult> CommitBilling(TaskBilling task, Action<TaskBilling.Result> onAccept, Action<bool> onReject, int delay, bool lockui)
        {
            Global.Assert(onAccept != null);
            Global.Assert(onReject != null);

            var wait = new WaitResult<CommitResult>();
            Co.Start(BillingWithDelay(task, onAccept, onReject, wait, delay, lockui));
            return wait;
        }

        /// <summary>
        /// The optional UI lock is taken before the delay and released after the server answers, so
        /// it covers the whole wait. A rejection hands onReject the task's NonePayRecordFound flag,
        /// which decides whether to retry.
        /// </summary>
        private IEnumerator BillingWithDelay(TaskBilling task, Action<TaskBilling.Result> onAccept, Action<bool> onReject,
            WaitResult<CommitResult> wait, int delay, bool lockui)
        {
            UICommitingLock commitLock = null;
            if (lockui)
            {
                commitLock = new UICommitingLock();
            }

            yield return new UnityEngine.WaitForSeconds(delay);

            WaitResult<CommitResult> commit_wait = Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBilling.Result>(
                task, result => onAccept(result), (commitResult, result) => onReject(task.NonePayRecordFound));
            yield return commit_wait.Wait();

            wait.SetFinish(commit_wait.Result);

            if (lockui)
            {
                commitLock.Dispose();
            }
        }

        /// <summary>
        /// The server's cash total wins: a mismatch with previous cash plus amount is only logged,
        /// and result.cash is applied anyway.
        /// </summary>
        private void OnBillingConfirmed(TaskBilling.Result result)
        {
            Global.Assert(result != null);
            Global.Assert(Bean<GameData>.Instance.HasRole, "GameData.HasRole");

            if (Bean<GameData>.Instance.net.role.cash + result.amount != result.cash)
            {
                LogMan.Log("payment mismatch [amount:{0}, cash:{1}, cash before:{2}]",
                    result.amount, result.cash, Bean<GameData>.Instance.net.role.cash);
            }
            // Computed from role cash before SetCash runs and clamped at zero: cash going from 100
            // to 160 shows 60, and from 100 to 90 shows 0.
            int diffCash = Math.Max(result.cash - Bean<GameData>.Instance.net.role.cash, 0);

            Bean<RoleMan>.Instance.SetCash(result.cash);
            Bean<GameData>.Instance.net.vip.RefreshVipExp(result.vip_exp);
            Bean<VipMan>.Instance.NotifyVipDataChange();
            Bean<UserMan>.Instance.WriteData();

            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.shop.pay.success", diffCash));
        }

        /// <summary>
        /// Returns a closure over the same Payment, so its trycount persists across retries. A
        /// retry happens only while the server reports no pay record and fewer than six retries
        /// have run; otherwise a payment that had a success or ordered result goes to
        /// OnBillingQueryFailed.
        /// </summary>
        private Action<bool> OnBillingRejected(Payment pay)
        {
            return norecord =>
            {
                if (norecord && pay.trycount < PAYMENT_MAX_QUERY_COUNT)
                {
                    pay.trycount++;
                    CommitBilling(
                        new TaskBilling(Uid, Channel, SDKExternInterface.COMMON_APPID, pay.serial, pay.orderid, pay.amount, pay.serverid, pay.ext),
                        OnBillingConfirmed, OnBillingRejected(pay), PAYMENT_DELAY * pay.trycount, pay.success);
                }
                else if (pay.success)
                {
                    OnBillingQueryFailed();
                }
            };
        }

        private void OnBillingQueryFailed()
        {

        }

        /// <summary>
        /// Shown for a pay callback whose result is fail.
        /// </summary>
        private void OnBillingFailed()
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.shop.pay.fail"));
        }

        #endregion

        #region interface method

        /// <summary>
        /// Both toolbar methods do nothing until LoginAndEnter has found the toolbar module
        /// available.
        /// </summary>
        public void ShowToolbar()
        {
            if (!IsToolbarAvailable)
            {
                return;
            }

            sdkInterface.SetToolbarVisibility(true);
        }

        public void HideToolbar()
        {
            if (!IsToolbarAvailable)
            {
                return;
            }

            sdkInterface.SetToolbarVisibility(false);
        }

        /// <summary>
        /// These forwarders add no checks; the interface applies its own availability gates.
        /// </summary>
        public void LaunchUserCenter()
        {
            sdkInterface.LaunchUserCenter();
        }

        public void LaunchGameCenter()
        {
            sdkInterface.LaunchGameCenter();
        }

        public void LaunchCommunity()
        {
            sdkInterface.LaunchCommunity();
        }

        public void Logout()
        {
            sdkInterface.Logout();
        }

        public void SwitchUser(bool switchBeforeEnter = false)
        {
            sdkInterface.SwitchUser(switchBeforeEnter);
        }

        /// <summary>
        /// The interface's boolean result is dropped; the outcome arrives later as a pay callback
        /// handled by CommitPayment.
        /// </summary>
        public void Pay(float price, int cash, string product, string product_desc, string extra = "")
        {
            sdkInterface.Pay(price, cash, product, product_desc, extra);
        }

        /// <summary>
        /// The two iOS OS values open the URL; android and windows both take the APK path, which
        /// only acts on an Android device.
        /// </summary>
        public void DownloadAndInstall(string url)
        {
            if (OS == OS_IOS_OFFICIAL || OS == OS_IOS_JAILBREAK)
            {
                sdkInterface.OpenClientDownloadURL(url);
            }
            else
            {
                sdkInterface.DownloadApkAndInstall(url);
            }
        }

        public void ExtractLZMAFile(string fileFrom, string fileTo)
        {
            sdkInterface.ExtractLZMAFile(fileFrom, fileTo);
        }

        public void FinishExtractFile()
        {
            sdkInterface.FinishExtractFile();
        }

        public void OnEnterForeground()
        {
            sdkInterface.OnEnterForeground();
        }

        public void ShowExitPage()
        {
            sdkInterface.ShowExitPage();
        }

        #endregion

        /// <summary>
        /// False when the interface is not created yet or the game is not on Android, and either
        /// case logs the SD card error.
        /// </summary>
        public bool CheckExternalStorage()
        {
            var ret = sdkInterface != null && sdkInterface.CheckExternalStorage();
            if (!ret)
            {
                LogMan.Error("Cannot find the SDCard");
            }

            return ret;
        }

        /// <summary>
        /// Created in OnInit and null before it, which HasUser and CheckExternalStorage guard
        /// against.
        /// </summary>
        private SDKExternInterface sdkInterface;

        /// <summary>
        /// Used when SDK init or login fails: the game restarts instead of continuing without an
        /// account.
        /// </summary>
        private void SDKInitFail()
        {
            Bean<NetworkMan>.Instance.Disconnect(); // disconnect network before reboot
            Bean<GameMan>.Instance.Reboot();
        }

        /// <summary>
        /// Uses the raw platform without the editor check, so an editor session set to the iPhone
        /// platform gets ios_jailbreak, because IsAppStoreOfficial is false off device.
        /// </summary>
        private string GetOSInfo()
        {
            if (PlatformInfo.Platform == Platform.Android)
            {
                return OS_ANDROID;
            }
            else if (PlatformInfo.Platform == Platform.iPhone)
            {
                return sdkInterface.IsAppStoreOfficial ? OS_IOS_OFFICIAL : OS_IOS_JAILBREAK;
            }
            else
            {
                return OS_WINDOWS;
            }
        }
    }
}

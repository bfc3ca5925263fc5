/*
 * Bridges game code to the mobile login and payment SDK: each wrapper checks IsAndroid or IsIPhone
 * and either calls a named Java method through AndroidCaller or a native function imported from
 * the iOS player, so editor and desktop builds fall through to default results. Apart from Init,
 * Login, Logout and Pay, wrappers catch exceptions, log them and return a neutral value such as 0,
 * false or empty. Feature wrappers read availability flags on SDKMan, which stay false until its
 * login flow fills them. Pay registers a pending payment on SDKMan before calling the SDK; results
 * return later as colon-separated messages built from the METHOD_ and RESULT_ strings here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dravonix.Unity
{
    /// <summary>
    /// One instance is created by SDKMan.OnInit and kept there; the constructor takes the SDKMan
    /// instance from Bean so the gated wrappers can read its flags and Pay can register orders.
    /// </summary>
    public class SDKExternInterface
    {
        /// <summary>
        /// Channel ids returned by GetChannelID and stored in SDKMan.Channel; GetPlatformName maps
        /// these values to short names. Values are not contiguous, so an int such as 7 casts to an
        /// undefined SDK value and finds no name.
        /// </summary>
        public enum SDK
        {
            SDK_NONE = 0,
            SDK_91 = 1,
            SDK_UC = 2,
            SDK_360 = 3,
            SDK_DOWNJOY = 4,
            SDK_DUOKU = 5,
            SDK_MI = 6,
            SDK_OPPO = 8,
            SDK_LAOHU = 9,
            SDK_PP = 10,
            SDK_TONGBU = 12,
            SDK_WANDOUJIA = 13,
            SDK_ANZHI = 14,
            SDK_KY = 15,
            SDK_ITOOLS = 17,
        }

        /// <summary>
        /// Integer codes passed to GetModuleAvailability; SDKMan queries each of the eight once
        /// after a successful login and caches the answers in its Is...Available properties.
        /// </summary>
        public enum SDKModule
        {
            MODULE_USERCENTER = 1,
            MODULE_TOOLBAR = 2,
            MODULE_LOGOUT = 3,
            MODULE_SWITCHUSER = 4,
            MODULE_UPDATE = 5,
            MODULE_COMMUNITY = 6,
            MODULE_GAMECENTER = 7,
            MODULE_EXITPAGE = 8,
        }

        /// <summary>
        /// Sent as the app id in every TaskBilling that SDKMan builds for payment commits.
        /// </summary>
        public const int COMMON_APPID = 1011;
        /// <summary>
        /// The METHOD_ strings name the Java methods invoked through AndroidCaller; init, login,
        /// reboot, logout, pay and showMessage also appear as the first field of callback messages
        /// that SDKMan.OnCallback matches.
        /// </summary>
        public const string METHOD_GETCHANNELID = "getChannelID";
        public const string METHOD_INIT = "init";
        public const string METHOD_LOGIN = "login";
        public const string METHOD_UC_AVAILABLE = "isUserCenterAvailable";
        public const string METHOD_LAUNCH_UC = "launchUserCenter";
        public const string METHOD_LAUNCH_COMMUNITY = "launchCommunity";
        public const string METHOD_LAUNCH_GAMECENTER = "launchGameCenter";
        public const string METHOD_REBOOT = "reboot";
        public const string METHOD_TB_AVAILABLE = "isToolbarAvailable";
        public const string METHOD_TOOLBAR = "setToolbarVisibility";
        public const string METHOD_LOGOUT_AVAILABLE = "isLogoutAvailable";
        public const string METHOD_LOGOUT = "logout";
        public const string METHOD_PAY = "pay";

        public const string METHOD_SWITCHUSER_AVAILABLE = "isSwitchUserAvailable";
        public const string METHOD_SWITCHUSER = "switchUser";

        public const string METHOD_VERSION = "getVersion";
        public const string METHOD_CLOSELOGIN = "closeLogin";
        public const string METHOD_SHOWMESSAGE = "showMessage";

        public const string METHOD_MODULE_AVAILABLE = "isModuleAvailable";

        public const string METHOD_GET_RESFILE_COUNT = "getResFileCount";
        public const string METHOD_UNZIP_RESFILE_ONEBYONE = "unzipResFileOneByOne";
        public const string METHOD_HASUSER = "hasUser";
        public const string METHOD_CHECK_EXTERNAL_STORAGE = "checkExternalStorage";
        public const string METHOD_DOWNLOADAPK = "downloadApkAndInstall";
        public const string METHOD_SHOW_EXITPAGE = "showExitPage";
        /// <summary>
        /// RESULT_ strings arrive as the second field of callback messages; for pay, both success
        /// and ordered lead to a billing commit, fail shows an error, and cancel ends the login
        /// wait as if it succeeded.
        /// </summary>
        public const string RESULT_SUCCESS = "success";
        public const string RESULT_FAIL = "fail";
        public const string RESULT_CANCEL = "cancel";
        public const string RESULT_ORDERED = "ordered";

        /// <summary>
        /// SDKMan instance whose flags gate Logout, LaunchUserCenter, LaunchCommunity,
        /// LaunchGameCenter, SwitchUser and ShowExitPage, and which holds the pending payments
        /// created by Pay.
        /// </summary>
        private SDKMan man;

        public SDKExternInterface()
        {
            man = Bean<SDKMan>.Instance;
        }

        /// <summary>
        /// True only on an Android device build; inside the editor both this and IsIPhone are
        /// false, so most wrappers skip both platform branches and return their fallback values.
        /// </summary>
        public bool IsAndroid
        {
            get { return PlatformInfo.Platform == Platform.Android && !PlatformInfo.IsEditor; }
        }

        public bool IsIPhone
        {
            get { return PlatformInfo.Platform == Platform.iPhone && !PlatformInfo.IsEditor; }
        }

        #region req
        /// <summary>
        /// Returns 0 in the editor, on desktop or when the call throws, which SDKMan.LoginAndEnter
        /// treats as running without an SDK.
        /// </summary>
        public int GetChannelID()
        {
            try
            {
                if (IsAndroid)
                {
                    return AndroidCaller.Call<int>(METHOD_GETCHANNELID);
                }
                else if (IsIPhone)
                {
                    return getChannelID();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error:" + ex);
            }

            return 0;
        }

        /// <summary>
        /// Only iOS has an init step; other platforms get 0, the code the native init uses for
        /// immediate success.
        /// </summary>
        public int Init()
        {
            if (IsIPhone)
            {
                return init();
            }

            return 0;
        }

        /// <summary>
        /// No exception handling here; SDKMan.Login catches failures. On Android skipIfPossible is
        /// not forwarded. SDKMan treats true as pending and waits for the login callback, while
        /// false ends its login wait as failed.
        /// </summary>
        public bool Login(bool skipIfPossible)
        {
            if (IsAndroid)
            {
                return AndroidCaller.Call<bool>(METHOD_LOGIN);
            }
            else if (IsIPhone)
            {
                return login(skipIfPossible);
            }

            return false;
        }

        /// <summary>
        /// Does nothing until SDKMan.IsLogoutAvailable has been set after login; there is no
        /// try/catch, so exceptions reach the caller.
        /// </summary>
        public void Logout()
        {
            if (!man.IsLogoutAvailable)
            {
                return;
            }

            LogMan.Log("SDK Logout");

            if (IsAndroid)
            {
                AndroidCaller.Call(METHOD_LOGOUT);
            }
            else if (IsIPhone)
            {
                logout();
            }
        }

        /// <summary>
        /// The order is registered on SDKMan before the SDK is called so the later pay callback can
        /// find it by serial. The return value is whether the platform call reported true;
        /// SDKMan.Pay discards it.
        /// </summary>
        public bool Pay(float price, int cash, string product, string product_desc, string extra = "")
        {
            string serial = GenerateOrderSerial();
            int serverid = Bean<UserMan>.Instance.GetServerZone();
            // Price is in whole units and sent as hundredths; Math.Round takes the float product
            // as a double, so 6.0 gives 600 and 12.5 gives 1250.
            int amount = (int)Math.Round(price * 100);

            man.CreatePayment(serial, amount, extra, serverid);

            LogMan.Log("SDK Pay:{0}:{1}:{2}:{3}", price, product, serial, serverid);

            // && binds tighter than ||, so this reads as (Windows and debug build) or any editor
            // session; there the cash is granted directly through DebugCommitMan, no SDK is called
            // and true is returned.
            if (PlatformInfo.Platform == Platform.StandaloneWindows && PlatformInfo.IsDebugBuild || PlatformInfo.IsEditor)
            {
                Bean<DebugCommitMan>.Instance.CommitAddShopCash(cash);
                return true;
            }
            else if (IsAndroid)
            {
                return AndroidCaller.Call<bool>(METHOD_PAY, amount, serial, product, serverid, product_desc, extra);
            }
            else if (IsIPhone)
            {
                return pay(amount, serial, product, serverid, product_desc, extra);
            }

            return false;
        }
        #endregion

        #region cb

        /// <summary>
        /// SDKMan calls this only after checking IsToolbarAvailable; the native boolean result is
        /// ignored.
        /// </summary>
        public void SetToolbarVisibility(bool visibility)
        {
            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_TOOLBAR, visibility);
                }
                else if (IsIPhone)
                {
                    setToolbarVisibility(visibility);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error SetToolbarVisibility:" + ex);
            }
        }

        /// <summary>
        /// Gated on the flag SDKMan caches after login; errors are logged and not rethrown.
        /// </summary>
        public void LaunchUserCenter()
        {
            if (!man.IsUserCenterAvailable)
            {
                return;
            }

            LogMan.Log("SDK Lanch User Center");

            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_LAUNCH_UC);
                }
                else if (IsIPhone)
                {
                    launchUserCenter();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error LaunchUserCenter:" + ex);
            }
        }

        public void LaunchCommunity()
        {
            if (!man.IsUserCenterAvailable)
            {
                return;
            }

            LogMan.Log("SDK Lanch Community");

            try
            {
                if (IsIPhone)
                {
                    launchCommunity();
                }
                else if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_LAUNCH_COMMUNITY);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error LaunchCommunity:" + ex);
            }
        }

        /// <summary>
        /// Android only; on iOS the launch is logged and nothing is called.
        /// </summary>
        public void LaunchGameCenter()
        {
            if (!man.IsGameCenterAvailable)
            {
                return;
            }

            LogMan.Log("SDK Lanch GameCenter");

            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_LAUNCH_GAMECENTER);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error LanchGameCenter:" + ex);
            }
        }

        /// <summary>
        /// switchBeforeEnter is forwarded only to Android, because the iOS import takes no
        /// arguments.
        /// </summary>
        public void SwitchUser(bool switchBeforeEnter)
        {
            if (!man.IsSwitchUserAvailable)
            {
                return;
            }

            LogMan.Log("SDK Switch User");

            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_SWITCHUSER, switchBeforeEnter);
                }
                else if (IsIPhone)
                {
                    switchUser();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error SwitchUser:" + ex);
            }
        }
        #endregion

        #region common

        /// <summary>
        /// Returns "0.0.0" when no platform branch ran (editor or desktop) or the SDK gave null,
        /// and an empty string only when the call threw; SDKMan stores the result as ClientVersion.
        /// </summary>
        public string GetVersion()
        {
            try
            {
                string version = null;
                if (IsAndroid)
                {
                    version = AndroidCaller.Call<string>(METHOD_VERSION);
                }
                else if (IsIPhone)
                {
                    version = getVersion();
                }

                return version ?? "0.0.0";
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error GetVersion:" + ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// iOS only; Android downloads go through DownloadApkAndInstall, chosen by
        /// SDKMan.DownloadAndInstall from its OS string.
        /// </summary>
        public void OpenClientDownloadURL(string url)
        {
            try
            {
                LogMan.Log("SDK OpenURL:" + url);

                if (IsIPhone)
                {
                    openURL(url);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error OpenClientDownloadURL:" + ex);
            }
        }

        /// <summary>
        /// Every platform other than Android, the editor included, goes to the native import; any
        /// exception it throws is logged and becomes false, so the module stays disabled.
        /// </summary>
        public bool GetModuleAvailability(SDKModule module)
        {
            try
            {
                if (IsAndroid)
                {
                    // The enum is sent as its integer code, e.g. MODULE_EXITPAGE as 8.
                    return AndroidCaller.Call<bool>(METHOD_MODULE_AVAILABLE, (int)module);
                }
                else
                {
                    return isModuleAvailable((int)module);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error GetModuleAvailability:" + ex);
            }

            return false;
        }

        public void OnEnterForeground()
        {
            try
            {
                if (IsIPhone)
                {
                    enterForeground();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error OnEnterForeground:" + ex);
            }
        }

        public void SetDebugMode()
        {
            try
            {
                if (IsIPhone)
                {
                    setDebugMode();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error SetDebugMode:" + ex);
            }
        }

        #endregion

        #region iOS only

        /// <summary>
        /// Functions bound with the "__Internal" name are linked into the iOS player itself; the
        /// wrappers reach them only under IsIPhone, except isModuleAvailable, which
        /// GetModuleAvailability calls on every non-Android platform.
        /// </summary>
        [DllImport("__Internal")]
        private static extern int init(); // return value: 0:init ok; -1:init fail; 1:init process

        [DllImport("__Internal")]
        private static extern bool login(bool skipIfPossible);

        [DllImport("__Internal")]
        private static extern void logout();

        [DllImport("__Internal")]
        private static extern bool pay(int price, string serial, string product, int serverid, string product_desc, string extra);

        [DllImport("__Internal")]
        private static extern bool setToolbarVisibility(bool visibility);

        [DllImport("__Internal")]
        private static extern void launchUserCenter();

        [DllImport("__Internal")]
        private static extern void launchCommunity();

        [DllImport("__Internal")]
        private static extern int getChannelID();

        [DllImport("__Internal")]
        private static extern string getVersion();

        [DllImport("__Internal")]
        private static extern bool isAppStoreOfficial();

        [DllImport("__Internal")]
        private static extern bool isInhouse();

        [DllImport("__Internal")]
        private static extern void openURL(string url);

        [DllImport("__Internal")]
        private static extern bool isModuleAvailable(int module);

        [DllImport("__Internal")]
        private static extern bool enterForeground();

        [DllImport("__Internal")]
        private static extern bool setDebugMode();

        [DllImport("__Internal")]
        private static extern void switchUser();

        /// <summary>
        /// iOS is checked before Android; false when neither applies or the call throws.
        /// SDKMan.HasUser adds a null check on the interface itself.
        /// </summary>
        public bool HasUser
        {
            get
            {
                try
                {
                    if (IsIPhone)
                    {
                        return hasUser();
                    }
                    else if (IsAndroid)
                    {
                        return AndroidCaller.Call<bool>(METHOD_HASUSER);
                    }
                }
                catch (Exception ex)
                {
                    LogMan.Error("SDK Error HasUser:" + ex);
                }

                return false;
            }
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so the native function is never called off iOS;
        /// SDKMan.GetOSInfo picks ios_official or ios_jailbreak from this value.
        /// </summary>
        public bool IsAppStoreOfficial
        {
            get
            {
                try
                {
                    return IsIPhone && isAppStoreOfficial();
                }
                catch (Exception ex)
                {
                    LogMan.Error("SDK Error IsAppStoreOfficial:" + ex);
                }

                return false;
            }
        }

        /// <summary>
        /// Same pattern as IsAppStoreOfficial; SDKMan.ClientName uses it to choose the ios_inhouse_
        /// prefix.
        /// </summary>
        public bool IsInhouse
        {
            get
            {
                try
                {
                    return IsIPhone && isInhouse();
                }
                catch (Exception ex)
                {
                    LogMan.Error("SDK Error IsInhouse:" + ex);
                }

                return false;
            }
        }

        [DllImport("__Internal")]
        private static extern bool hasUser();

        /// <summary>
        /// Passes true as the single argument to the Java method; non-Android platforms return
        /// false, which SDKMan.CheckExternalStorage logs as a missing SD card.
        /// </summary>
        public bool CheckExternalStorage()
        {
            try
            {
                return IsAndroid && AndroidCaller.Call<bool>(METHOD_CHECK_EXTERNAL_STORAGE, true);
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error IsExternalStorageAvailable:" + ex);
            }

            return false;
        }

        /// <summary>
        /// Android only; on other platforms the URL is ignored.
        /// </summary>
        public void DownloadApkAndInstall(string url)
        {
            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_DOWNLOADAPK, url);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error IsExternalStorageAvailable:" + ex);
            }
        }


        [DllImport("__Internal")]
        private static extern bool extractLZMAFile(string fileFrom, string fileTo);

        /// <summary>
        /// iOS only; returns false on other platforms or when the call throws, and
        /// SDKMan.ExtractLZMAFile drops the result.
        /// </summary>
        public bool ExtractLZMAFile(string fileFrom, string fileTo)
        {
            try
            {
                if (IsIPhone)
                {
                    return extractLZMAFile(fileFrom, fileTo);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error ExtractLZMAFile:" + ex);
            }

            return false;
        }

        [DllImport("__Internal")]
        private static extern void finishExtractFile();

        public void FinishExtractFile()
        {
            try
            {
                if (IsIPhone)
                {
                    finishExtractFile();
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error FinishExtractFile:" + ex);
            }
        }

        #endregion

        /// <summary>
        /// Gated on IsExitPageAvailable, and it only calls out on Android.
        /// </summary>
        public void ShowExitPage()
        {
            if (!man.IsExitPageAvailable)
            {
                return;
            }

            LogMan.Log("SDK Show ExitPage");

            try
            {
                if (IsAndroid)
                {
                    AndroidCaller.Call(METHOD_SHOW_EXITPAGE);
                }
            }
            catch (Exception ex)
            {
                LogMan.Error("SDK Error Show ExitPage:" + ex);
            }
        }

        /// <summary>
        /// Serial is the role id, an underscore and the current time from TimeMan, e.g. role 42 at
        /// time 1000 gives "42_1000"; SDKMan keys pending payments by it and the pay callback sends
        /// it back as its last field.
        /// </summary>
        private string GenerateOrderSerial()
        {
            return Bean<GameData>.Instance.net.role.id + "_" + Bean<TimeMan>.Instance.CurTime();
        }

        #region query string

        /// <summary>
        /// Casts the raw channel to SDK and looks it up; a channel with no entry, such as 7,
        /// returns null, which makes SDKMan.ClientName fall back to the bare OS string.
        /// </summary>
        public string GetPlatformName(int channel)
        {
            if (sdkPlatformNames.ContainsKey((SDK)channel))
            {
                return sdkPlatformNames[(SDK)channel];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// SDK_NONE has a name too, so a build on channel 0 still yields a non-empty PlatformName.
        /// </summary>
        private Dictionary<SDK, string> sdkPlatformNames = new Dictionary<SDK, string>()
        {
            {SDK.SDK_NONE, "nosdk"},
            {SDK.SDK_360, "qh360"},
            {SDK.SDK_91, "nd91"},
            {SDK.SDK_DOWNJOY, "downjoy"},
            {SDK.SDK_LAOHU, "laohu"},
            {SDK.SDK_MI, "mi"},
            {SDK.SDK_UC, "uc"},
            {SDK.SDK_WANDOUJIA, "wdj"},
            {SDK.SDK_PP, "pp"},
            {SDK.SDK_ANZHI, "anzhi"},
            {SDK.SDK_DUOKU, "baidu"},
            {SDK.SDK_OPPO, "oppo"},
            {SDK.SDK_TONGBU, "tb"},
            {SDK.SDK_KY, "ky"},
            {SDK.SDK_ITOOLS, "itools"},
        };

        #endregion
    }
}

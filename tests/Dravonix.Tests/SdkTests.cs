/*
 * Logs in against a local test server, pays through SDKMan and feeds back a success callback. With
 * verbose logs captured, it checks that every billing query is rejected and that cash never
 * changes. Then an SDK message callback must open a message box that can be dismissed.
 */
using System;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class SdkTests
    {
        /// <summary>
        /// Runs 0.02 s frames and coroutine updates, with a 2 ms sleep each, until the wall-clock
        /// time has passed, so that server replies can arrive between frames.
        /// </summary>
        static void RealTime(float seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                FrameLoop.Tick(0.02f);
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
        }

        [Fact]
        public void PaymentStaysUnpaidThroughEveryBillingQuery()
        {
            var server = NetworkTests.Connect("pay-a");
            var lines = new List<string>();
            Action<LogLine> listen = l => lines.Add(l.msg);
            LogMan.EventReceiveLog += listen;
            LogMan.SetLogLevel(LogMan.Tag.Verbose);
            try
            {
                var user = Bean<UserMan>.Instance;
                NetworkTests.Run(user.CommitLoginAndSyncRole(0, 0));
                NetworkTests.Run(user.CommitCreateRole("Payer", 0, ""));
                // Logging in again after creating the role loads it into GameData.net.
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
                var role = Bean<GameData>.Instance.net.role;
                int cash = role.cash;
                var sdk = Bean<SDKMan>.Instance;
                sdk.Pay(6f, 60, "cash60", "60 cash");
                // The callback text joins "pay:success:", an order id, the role id, "_" and the
                // current game time.
                sdk.OnCallback("pay:success:777:" + role.id + "_" + Bean<TimeMan>.Instance.CurTime());
                // Each of the eight rounds jumps the frame loop 31 seconds and then runs 0.3 s of
                // real time. The test expects seven rejected billing lines over these rounds.
                for (int i = 0; i < 8; i++)
                {
                    FrameLoop.Tick(31);
                    RealTime(0.3f);
                }
                Assert.Equal(7, lines.FindAll(l => l.StartsWith("NetworkMan: TaskBilling rejected, 18002")).Count);
                Assert.Equal(cash, role.cash);
                Assert.Null(GameObject.Find("Loading"));

                // Hides every open MessageBox, because GameObject.Find returns only active
                // objects, so the next Find can only get the box opened by the callback.
                for (GameObject old; (old = GameObject.Find("MessageBox")) != null; old.SetActive(false)) { }
                sdk.OnCallback("showMessage:busy");
                Assert.Equal("mainmenu.sdk.busy", GameObject.Find("MessageBox").transform.Find("Text").GetComponent<UILabel>().text);
                GameObject.Find("Ok").SendMessage("OnClick");
            }
            finally
            {
                LogMan.EventReceiveLog -= listen;
                // Restores the log level from the boot config rather than leaving it at Verbose.
                LogMan.SetLogLevel((LogMan.Tag)AppConfig.boot.log_level);
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }
    }
}

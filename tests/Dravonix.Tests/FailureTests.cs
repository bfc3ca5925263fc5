/*
 * Tests how failures reach the player. A refused task and an unreachable server each show a
 * message box, a connection closed by the server is logged while the client is idle, and offline
 * replies update balances. Message reads the label of the first MessageBox it finds, then clicks
 * Ok on each box and hides it until none is left, so one call both reports and clears pending
 * messages. Connect, Run and UseTempSave come from NetworkTests through the static using.
 */
using System;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;
using static Dravonix.Tests.NetworkTests;

namespace Dravonix.Tests
{
    public class FailureTests
    {
        static string Message()
        {
            GameObject box = GameObject.Find("MessageBox");
            string text = box == null ? null : box.transform.Find("Text").GetComponent<UILabel>().text;
            // GameObject.Find skips inactive objects, so hiding each box after clicking Ok is what
            // ends the loop.
            for (; box != null; box = GameObject.Find("MessageBox"))
            {
                box.transform.Find("Ok").gameObject.SendMessage("OnClick");
                box.SetActive(false);
            }
            return text;
        }

        [Fact]
        public void ARefusedTaskTellsWhatItsRetcodeMeans()
        {
            // Clears boxes left by earlier tests, so the asserts see only this test's messages.
            Message();
            var server = Connect("failures-a");
            var user = Bean<UserMan>.Instance;
            try
            {
                Run(user.CommitLoginAndSyncRole(0, 0));
                Assert.Null(Message());
                // An empty name is refused with retcode 20001, and its message tells the player
                // what is missing.
                Assert.Equal(20001, Run(user.CommitCreateRole("", 0, "")).retcode);
                Assert.Equal("Please give your role a name.", Message());
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
            // Once disconnected, the task returns RETCODE_NETWORK and shows the matching message.
            Assert.Equal(NetworkMan.RETCODE_NETWORK, Run(user.CommitCreateRole("Ann", 0, "")).retcode);
            Assert.Equal("Could not reach the server. Please try again.", Message());
        }

        [Fact]
        public void AConnectionThatTheServerClosesIsNoticedWhileIdle()
        {
            var server = Connect("failures-b");
            bool closed = false;
            // The |= keeps closed true once the line has been seen, whatever lines come after it.
            Action<LogLine> listen = l => closed |= l.msg == "NetworkMan: the server closed the connection";
            LogMan.EventReceiveLog += listen;
            try
            {
                Assert.True(Run(Bean<UserMan>.Instance.CommitLoginAndSyncRole(0, 0)).IsAccpeted);
                server.Stop();
                // Runs at most 500 ticks of 0.01 s each, sleeping 2 ms per tick so real time
                // passes, and stops as soon as the log line appears.
                for (int i = 0; i < 500 && !closed; i++)
                {
                    FrameLoop.Tick(0.01f);
                    Co.Update();
                    System.Threading.Thread.Sleep(2);
                }
                Assert.True(closed);
            }
            finally
            {
                // Unsubscribes so that later tests' log lines do not reach this closure.
                LogMan.EventReceiveLog -= listen;
                server.Stop();
            }
        }

        [Fact]
        public void OfflineRepliesCarryTheBalancesAfterTheChange()
        {
            UseTempSave();
            // The connection is set up with null as its first argument; the asserts below show
            // that tasks are then accepted without a server.
            Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(null, "device", 0, "", "", "", "", "", null));
            DataNet net = Bean<GameData>.Instance.net;
            net.role.cash = 40;
            net.role.money = 100;
            net.items.items[2001] = new DataItem(2001, 3);
            // Using one of item 2001 takes its count from 3 to 2 and raises cash from 40 to 50.
            Assert.True(Run(Bean<CardMan>.Instance.CommitUseItem(net.items.items[2001], 0, 1, null)).IsAccpeted);
            Assert.Equal(2, net.items.Count(2001));
            Assert.Equal(50, net.role.cash);
            // Buying money costs 10 cash here (50 down to 40) and adds buy_money_value to money.
            Assert.True(Run(Bean<ShopMan>.Instance.CommitBuyMoney()).IsAccpeted);
            Assert.Equal(40, net.role.cash);
            Assert.Equal(100 + Config.shopconst.buy_money_value, net.role.money);
        }
    }
}

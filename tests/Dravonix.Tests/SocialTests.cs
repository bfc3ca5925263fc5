/*
 * Drives the friend, mail, shop, gallery and friend-slot screens through their UI against a local
 * "social" test server. The helpers run frames until a named object appears and send it OnClick.
 * As switches which role is logged in. OnServer sets the shared server field that As reads for the
 * port, so As works only inside an OnServer body. One test runs offline on a temp save and sorts a
 * friend list directly.
 */
using System;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class SocialTests
    {
        static DataNet Net { get { return Bean<GameData>.Instance.net; } }

        /// <summary>
        /// Runs up to n frames of 0.01 s, each with a coroutine update and a 2 ms sleep. When until
        /// is given, it stops as soon as that object exists, and with null it always runs all n.
        /// </summary>
        static void Frames(int n, string until = null)
        {
            for (int i = 0; i < n && (until == null || GameObject.Find(until) == null); i++)
            {
                FrameLoop.Tick(0.01f);
                Co.Update();
                System.Threading.Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Waits up to 500 frames. If the object never appears, GameObject.Find returns null, and
        /// callers that use the result fail there.
        /// </summary>
        static GameObject Get(string name)
        {
            Frames(500, name);
            return GameObject.Find(name);
        }

        static string Text(string name)
        {
            return Get(name).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Twenty more frames let the UI respond to the click before the next step.
        /// </summary>
        static void Click(string name)
        {
            Get(name).SendMessage("OnClick");
            Frames(20);
        }

        /// <summary>
        /// Asserts the open message box's text and then dismisses it with Ok.
        /// </summary>
        static void Ok(string text)
        {
            Assert.Equal(text, Text("MessageBox/Text"));
            Click("Ok");
        }

        /// <summary>
        /// The test server of the current OnServer call, read by As for its port.
        /// </summary>
        static global::GameServer server;

        /// <summary>
        /// Connects under the given name to the test server and forces a login. If the account has
        /// no role yet, it creates one with the given team and logs in again. It then switches to
        /// the main menu, passing the optional command, which the tests use to open a screen.
        /// Calling As again with the same name reuses the existing role.
        /// </summary>
        static void As(string name, int team = 0, object command = null)
        {
            var user = Bean<UserMan>.Instance;
            Bean<NetworkMan>.Instance.SetupConnection(new ConnectInfo(new ConfServer { host = "127.0.0.1", port = server.Port }, name, 0, "", "", "", "", "", user.OnConnectServer));
            NetworkTests.Run(user.CommitForceLoginAndSyncRole());
            if (!user.HasRole())
            {
                NetworkTests.Run(user.CommitCreateRole(name, team, ""));
                NetworkTests.Run(user.CommitForceLoginAndSyncRole());
            }
            Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu, command);
        }

        /// <summary>
        /// The finally block disconnects and stops the server even when an assertion inside body
        /// fails.
        /// </summary>
        static void OnServer(Action body)
        {
            server = NetworkTests.Connect("social");
            try
            {
                body();
            }
            finally
            {
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void RolesBecomeFriendsMailAndOneDeletesTheOther()
        {
            OnServer(() =>
            {
                As("Ada");
                // Ada exists before Bo searches, so the keyword "ad" finds her as Found0.
                As("Bo", 0, new GUIFriends.Cmd());
                Get("Keyword").GetComponent<UIInput>().value = "ad";
                Click("Find");
                Click("Found0");
                Ok("You asked Ada to be your friend.");
                // Back as Ada, the request from Bo is waiting on the friends screen.
                As("Ada", 0, new GUIFriends.Cmd());
                Assert.Equal("Bo (Lv.1) wants to be your friend", Text("Request0"));
                Click("Accept0");
                Click("FriendList");
                Assert.Equal("Bo  Lv.1  just now New [Ember Fox 460]", Text("Row0"));
                Click("Row0");
                Click("Action0");
                Get("SceneMainMenu/Content/SendMail/Text").GetComponent<UIInput>().value = "Hi";
                Click("Send");
                Ok("Your mail to Bo was sent.");
                Click("Action1");
                Assert.Equal("Remove Bo from your friends?", Text("Dialog/Text"));
                Click("Yes");
                Assert.Equal("No friends yet.", Text("NoData"));
                As("Bo");
                // Bo's list is fetched from the server again, so the removal made by Ada shows on
                // his side.
                NetworkTests.Run(Bean<FriendMan>.Instance.CommitRefreshFriendList());
                Assert.Empty(Net.friend.Friends);
            });
        }

        [Fact]
        public void FriendListSortsByItsSixOrders()
        {
            NetworkTests.UseTempSave();
            // Three triples, one per friend: the card's second and third constructor arguments and
            // the hours since last login. For example, friend 1 gets 2 and 1 and logged in 9 hours
            // ago.
            int[] f = { 4, 2, 3, 2, 1, 9, 1, 1, 1 };
            for (int i = 0; i < 3; i++)
                Net.friend.friends[i] = new DataFriend { main_card = new DataCard(0, f[i * 3], f[i * 3 + 1], 0, 0, 0, 0, 0, 0), last_login_time = DateTime.Now.AddHours(-f[i * 3 + 2]) };
            // Indexed by (int)order, so the six orders are taken to cast to 0 through 5 in this
            // sequence. The card type is negated, which means the descending check below accepts
            // ascending type.
            Func<DataFriend, long>[] keys = { d => -(long)d.main_card.Conf.type, d => d.main_card.FightPower, d => d.main_card.Atk,
                d => d.main_card.Hp, d => d.main_card.Heal, d => d.last_login_time.Ticks };
            var cmd = new CmdFriendList();
            foreach (object order in cmd.GetOrders())
            {
                cmd.SetOrder(order);
                var got = cmd.GetItems().Select(i => keys[(int)order]((DataFriend)i.Item)).ToList();
                // OrderByDescending is stable, so the list passes only if it is already sorted,
                // and ties keep their order.
                Assert.Equal(got.OrderByDescending(k => k), got);
            }
            cmd.SetOrder(FriendOrderType.Hp);
            Assert.Equal("440", cmd.GetItems()[1].Icon.BottomInfo);
        }

        [Fact]
        public void CashBuysStaminaAndMoneyUntilItRunsOut()
        {
            OnServer(() =>
            {
                As("Cy", 0, new GUIShop.Cmd());
                // Setting stamina to 3 makes the purchase refill it to SpMax, which leaves 40
                // cash.
                Net.role.sp = 3;
                Click("BuySp");
                Assert.Equal(Net.role.SpMax, Net.role.sp);
                Assert.Equal(40, Net.role.cash);
                // Four money purchases use up the remaining cash and bring money to 5000. A fifth
                // is refused and money stays the same.
                for (int i = 0; i < 4; i++)
                    Click("BuyMoney");
                Assert.Equal(5000, Net.role.money);
                Assert.Equal(0, Net.role.cash);
                Click("BuyMoney");
                Ok("You cannot pay for that.");
                Assert.Equal(5000, Net.role.money);
            });
        }

        [Fact]
        public void CashItemsShowOnlyWhenEnabled()
        {
            OnServer(() =>
            {
                As("Di", 0, new GUIShop.Cmd());
                Assert.Equal("320 cash for 30.00", Text("Cash1"));
                Config.env.enable_shopcash = false;
                // Reopening the shop from the bottom bar rebuilds it with cash items disabled.
                Click("SceneMainMenu/Bottom/Shop");
                Assert.Null(GameObject.Find("Cash0"));
                Config.env.enable_shopcash = true;
            });
        }

        [Fact]
        public void GalleryShowsStatesAndClaimsAnAwardOnce()
        {
            OnServer(() =>
            {
                As("Eve", 0, new GUIGallery.Cmd());
                Assert.Equal("Meadow friends  2/3  award icon/cash X20 *", Text("Group0"));
                Assert.Equal("card/thorn_sprite No.3 (Transparent)", Text("Icon2"));
                Assert.Null(GameObject.Find("Claim"));
                Click("Group1");
                Assert.Equal("card/unknown No.4", Text("Icon0"));
                // Fin is created on team 1 and so sees a different first group from Eve.
                As("Fin", 1, new GUIGallery.Cmd());
                Assert.Equal("Dusk hunters  2/2  award icon/money X800", Text("Group0"));
                Click("Group0");
                Click("Claim");
                Ok("You got the award of Dusk hunters.");
                Assert.Equal(1800, Net.role.money);
                Assert.Equal("Dusk hunters  2/2  award claimed *", Text("Group1"));
                // A second claim of the same award is not accepted.
                Assert.False(Bean<GalleryMan>.Instance.CommitGalleryAward(2).Result.IsAccpeted);
                // Removing the owned card with id 5 and refreshing leaves that card Visible in the
                // gallery rather than unknown.
                Net.card.cards.Remove(Net.card.Cards.First(c => c.id == 5).serial);
                Bean<GalleryMan>.Instance.Refresh();
                Assert.Equal(DataCardGallery.CardGalleryState.Visible, Net.cardgallery.GetState(5));
            });
        }

        [Fact]
        public void SlotsCostMoreEachTimeUpToTheMost()
        {
            OnServer(() =>
            {
                As("Gus");
                var friends = Bean<FriendMan>.Instance;
                Func<WaitResult<CommitResult>, int> run = w => NetworkTests.Run(w).retcode;
                // Three slot purchases in a row: the first two succeed with retcode 0 and the
                // third returns 1, after which 20 cash and a friend maximum of 20 remain.
                Assert.Equal(new[] { 0, 0, 1 }, new[] { run(friends.CommitBuyFriendMaxSize()), run(friends.CommitBuyFriendMaxSize()), run(friends.CommitBuyFriendMaxSize()) });
                Assert.Equal(20, Net.role.cash);
                Assert.Equal(20, friends.FriendMax);
            });
        }
    }
}

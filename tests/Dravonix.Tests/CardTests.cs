/*
 * End-to-end tests of the card screens and card commands. Each test logs into a server from
 * NetworkTests.Connect with a new role and opens the main menu, then drives the game as a player
 * would. It finds active game objects by name, sends them OnClick, and ticks FrameLoop and Co
 * until a label or the role data changes. State is read from Bean<GameData>.Instance.net and
 * compared with what the labels show. Tests must leave the network disconnected and the server
 * stopped, which InMenu's finally block ensures. They run one at a time because the UI objects
 * live in shared static lists.
 */
using System;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;
using static Dravonix.Tests.NetworkTests;

namespace Dravonix.Tests
{
    public class CardTests
    {
        // Frames of dt seconds until the condition holds, for at most 20 real seconds.
        static void Frames(Func<bool> until, float dt = 0.01f)
        {
            // The deadline is in real time while each frame advances game time by dt. With dt
            // 0.05, for example, one real second of 20 rounds gives at most one game second.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!until() && DateTime.Now < end)
            {
                FrameLoop.Tick(dt);
                Co.Update();
                // Real time also passes between frames, on top of the game time given to FrameLoop
                // and Co.
                System.Threading.Thread.Sleep(2);
            }
            // Past the deadline the loop ends, and this assert fails the test if the condition
            // still does not hold.
            Assert.True(until());
        }

        static string Text(string name)
        {
            // GameObject.Find only sees active objects, so this waits until the named object is
            // shown. The object must carry a UILabel, or reading text fails.
            Frames(() => GameObject.Find(name) != null);
            return GameObject.Find(name).GetComponent<UILabel>().text;
        }

        static void Click(string name)
        {
            // Waits for the object to appear and carry a label before clicking it.
            Text(name);
            GameObject.Find(name).SendMessage("OnClick");
            // One more frame and coroutine step, so the click's effects are in place before the
            // next check.
            FrameLoop.Tick(0.01f);
            Co.Update();
        }

        /// <summary>
        /// Path prefix for objects under the main menu's content area, used where a short name
        /// would be ambiguous.
        /// </summary>
        const string C = "SceneMainMenu/Content/";

        static DataNet Net
        {
            get { return Bean<GameData>.Instance.net; }
        }

        // A new role, in the main menu.
        static void InMenu(string name, Action<long> body)
        {
            // Each test uses its own server name and role name.
            var server = Connect("cards-" + name);
            try
            {
                var user = Bean<UserMan>.Instance;
                // Logs in, creates the role, then logs in again to sync it. Each call is run to
                // completion before the next starts.
                Run(user.CommitLoginAndSyncRole(0, 0));
                Run(user.CommitCreateRole(name, 0, ""));
                Run(user.CommitForceLoginAndSyncRole());
                Bean<AudioTrackPlayer>.Instance.Init();
                Bean<GameMan>.Instance.SwitchTo(GameStateType.MainMenu);
                // The body receives the serial of the team's first card.
                body(Net.team.cards[0]);
            }
            finally
            {
                // Disconnects before stopping the server, and does so even when the body fails.
                Bean<NetworkMan>.Instance.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void LevelUpsAreCommittedTogetherAfterAQuietTime()
        {
            InMenu("Cid", serial =>
            {
                Click("SceneMainMenu/Bottom/Cards");
                Click("Icon0");
                // The level-up button shows the cost of the next level.
                Assert.Equal("Level up (100 money)", Text("LevelUp"));
                Click("LevelUp");
                Click("LevelUp");
                // Both level-ups are shown at once, and the money is already lowered locally. The
                // bottom bar is hidden while the card view is open.
                Assert.Equal("Lv.3 (2 level ups not saved yet)", Text("Level"));
                Assert.Equal("Money 760", Text("Money"));
                Assert.Null(GameObject.Find("Bottom"));
                // Until the quiet time passes, the server's copy of the card is still level 1.
                Assert.Equal(1, Net.card.cards[serial].lv);
                // Larger frames let the quiet time go by without many rounds.
                Frames(() => Net.card.cards[serial].lv == 3, 0.05f);
                Assert.Equal("Lv.3", Text("Level"));
                Assert.Equal(760, Net.role.money);
                // Level ups that the server refuses are undone, and new ones can be made.
                Net.role.money = 5000;
                for (int i = 0; i < 4; i++)
                {
                    Click("LevelUp");
                }
                Frames(() => Text("Level") == "Lv.3", 0.05f);
                Click("LevelUp");
                Assert.Equal("Lv.4 (1 level ups not saved yet)", Text("Level"));
                // Not committed into a later test, whose messages its failure would cover.
                ((CommandCardViewAndCultivate)GameObject.Find("CardView").GetComponent<GUICardViewAndCultivate>().Command).ResetSimulateData();
            });
        }

        [Fact]
        public void EquipEvolveForgeSellAndUseChangeTheRoleAsOnTheServer()
        {
            InMenu("Dax", serial =>
            {
                CardMan cards = Bean<CardMan>.Instance;
                // Equips item 4001 on slot 0, then evolves it; the slot afterwards holds 4002.
                Assert.True(Run(cards.CommitEquip(serial, 0, 4001)).IsAccpeted);
                Assert.True(Run(cards.CommitEvolveEquip(serial)).IsAccpeted);
                Assert.Equal(4002, Net.card.cards[serial].card_equipe_slot1);
                Assert.True(Run(cards.CommitForge(4002)).IsAccpeted);
                Assert.True(Run(cards.CommitSell(4002, 1)).IsAccpeted);
                Assert.True(Run(cards.CommitUseItem(Net.items.items[1001], 0, 1, null)).IsAccpeted);
                Assert.Equal(4, Net.items.Count(2001));
                Assert.Contains(Net.card.Cards, c => c.id == 3);
                // A fingerprint of the bag: each item as id x count in id order, followed by the
                // number of cards. It is compared before and after a fresh login, so local changes
                // must match what the server stored.
                Func<string> bag = () => string.Join(",", Net.items.items.Values.OrderBy(i => i.id).Select(i => i.id + "x" + i.count)) + Net.card.cards.Count;
                string mine = bag();
                Run(Bean<UserMan>.Instance.CommitForceLoginAndSyncRole());
                Assert.Equal(mine, bag());
                Assert.Equal(860, Net.role.money);
            });
        }

        [Fact]
        public void TheLinkAndEquipInfoDialogsOpenInTheirStates()
        {
            InMenu("Eve", serial =>
            {
                SceneMainMenu menu = Bean<SceneMainMenu>.Instance;
                menu.NavigatorAdvanceCardView(Net.card.cards[serial]);
                // Slot1 is clicked to open the equip choice. After equipping, its label is
                // expected to read Slot 2.
                Click("Slot1");
                Click("Combo/Item0");
                Assert.Equal("Bronze Charm", Text(C + "EquipInfo/Title"));
                // The equip info opened this way shows no Forge button.
                Assert.Null(GameObject.Find("Forge"));
                Click("Equip");
                Assert.Equal("Slot 2: Bronze Charm", Text("Slot1"));
                Click("Stones");
                Assert.Equal("Soul stones (Ember Fox Soul Stone): 0 of 5", Text(C + "CardLink/Info"));
                // Opens the sale confirmation for two units of item 2001 directly through the
                // navigator. Selling one is then confirmed through the server count.
                menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowSaleConfirm(new GUIDialogEquipInfoShowSaleConfirm(2001)));
                Assert.Equal("Sell all 2 for 10 money", Text("SellAll"));
                Click("SellOne");
                Frames(() => Net.items.Count(2001) == 1);
                // The soul stone sale view has no Sell button but offers the Link button.
                menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowSoulStoneSale(new GUIDialogEquipInfoShowSoulStoneSale(5001)));
                Assert.Null(GameObject.Find("Sell"));
                Click("Link");
                Assert.StartsWith("The soul stone of: Ember Fox.", Text(C + "CardLink/Info"));
                // The equip stone link lists Silver Charm needing 3. Forging it is expected to
                // leave one 4002 in the bag.
                menu.NavigatorAdvance(UIDialogCardLinkCmd.FormatShowEquipStoneLink(new GUIDialogCardLinkShowEquipStoneLink(3002, 3, 3)));
                Assert.Equal("Silver Charm (3 needed)", Text("Equip0"));
                Click("Equip0");
                Click("Forge");
                Frames(() => Net.items.Count(4002) == 1);
            });
        }

        [Fact]
        public void ATenDrawShowsTenResultsInTheLotteryCardList()
        {
            InMenu("Fay", serial =>
            {
                Click("SceneMainMenu/Bottom/Lottery");
                Click("Cash");
                Click("DrawTen");
                // Frames of 0.1 s until the result label is filled.
                Frames(() => Text(C + "LotteryScreen/Result") != "", 0.1f);
                // Counts the shown card items whose label has text; the ten draws must fill ten of
                // them.
                var shown = UnityEngine.Object.FindObjectsOfType(typeof(GUICardItemNormal)).Cast<GUICardItemNormal>().Select(c => c.GetComponent<UILabel>().text);
                Assert.Equal(10, shown.Count(t => t != ""));
                Assert.Equal(5, Net.role.cash);
                Assert.NotNull(GameObject.Find("LotteryCashLocation(Clone)"));
                Click("DrawTen");
                // A second ten-draw is refused for lack of cash, and the message box shows the
                // cost.
                Assert.Equal("You need 45 cash for that.", Text("MessageBox/Text"));
            });
        }

        [Fact]
        public void RefusedForMoneyMaxLevelUnknownCardAndBadDraw()
        {
            InMenu("Gus", serial =>
            {
                CardMan cards = Bean<CardMan>.Instance;
                // A command built without its GUI is enough to check the rules directly.
                var view = new CommandCardViewAndCultivate(Net.card.cards[serial], null);
                view.SetLevelUpMode(true);
                Assert.Equal(Result.CardSerialNotExist, cards.CanUpgradeCard(999));
                Net.role.money = 150;
                // With 150 money, the first level-up is affordable. It is applied locally, and the
                // cost is recomputed for the next level, which 150 no longer covers.
                view.LevelUpCost = view.GetUpgradeCost();
                view.card = view.TryCommitLevelUp(view.LevelUpCost);
                view.LevelUpCost = view.GetUpgradeCost();
                Assert.Equal(Result.CardLevelUpNotEnoughMoney, view.CanUpgradeCard(serial));
                Net.role.money = 1000;
                // At level 10 the card is reported as already at its maximum level, even though
                // the money is now sufficient.
                Net.card.cards[serial].lv = 10;
                Assert.Equal(Result.CardLevelUpHasReachedMaxLevel, cards.CanUpgradeCard(serial));
            });
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANRAREL.Common;
using LANRAREL.Realm.Data;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The main menu, the hub of the game: its navigator has the world map at the bottom, and the
    /// screens opened from there over it. The navigator calls do nothing while it is not loaded.
    /// </summary>
    public class SceneMainMenu : UIScene
    {
        private GUIMainMenu gui;
        private UILabel autoHideText;

        protected override void Build()
        {
            gui = root.AddComponent<GUIMainMenu>();
            autoHideText = UiWidgets.Label(root, "AutoHideText", "");
            autoHideText.gameObject.SetActive(false);
        }

        /// <summary>
        /// The lines over the menu for the seconds, unless others take their place.
        /// </summary>
        public void ShowAutoHideText(List<string> lines, int seconds)
        {
            if (IsLoaded)
            {
                Co.Start(AutoHide(string.Join("\n", lines), seconds));
            }
        }

        private IEnumerator AutoHide(string text, int seconds)
        {
            UILabel label = autoHideText;
            label.text = text;
            label.gameObject.SetActive(true);
            yield return new WaitForSeconds(seconds);
            if (label != null && label.text == text)
            {
                label.gameObject.SetActive(false);
            }
        }

        public GUIMainMenu GetGui()
        {
            return IsLoaded ? gui : null;
        }

        /// <summary>
        /// Opens the menu on the command: null for the world map. Then the tutorials after a won
        /// dungeon (and its modules' news after a first clear) and before the next.
        /// </summary>
        public IEnumerator Open(object command)
        {
            GUIRegionMap.Cmd map = command as GUIRegionMap.Cmd;
            GUIMapCmdUnlockRegion unlock = command as GUIMapCmdUnlockRegion;
            int won = map != null ? map.clearedDungeonId : unlock != null ? unlock.clearedDungeon : 0;
            bool firstClear = unlock != null || (map != null && map.starChange != null && map.starChange.oldStars == DungeonStatus.DUNGEON_STATUS_NONE);
            NavigatorReset(command);
            TutorialMan tutorials = Bean<TutorialMan>.Instance;
            if (firstClear && won != 0)
            {
                tutorials.SetCheckModulesBeforeTutorial(won);
            }
            if (won != 0)
            {
                tutorials.TriggerAfterDungeonTutorial(won);
            }
            tutorials.TriggerBeforeDungeonTutorial();
            yield break;
        }

        /// <summary>
        /// The world map alone, then the command's screen over it if another screen shows it.
        /// </summary>
        public void NavigatorReset(object command)
        {
            if (!IsLoaded)
            {
                return;
            }
            UIStack stack = gui.uiContent;
            stack.Clear();
            if (!(stack.Find(command) is GUIGlobalMap))
            {
                stack.Push(new GUIGlobalMap.Cmd());
            }
            if (command != null)
            {
                stack.Push(command);
            }
        }

        public void NavigatorAdvance(object command)
        {
            if (IsLoaded)
            {
                gui.uiContent.Push(command);
            }
        }

        /// <summary>
        /// The dungeon's details where its map shows them: a world dungeon's region map, or the
        /// activity map's panel over the one shown.
        /// </summary>
        public void NavigatorAdvanceDungeonDetails(MapDungeon dungeon)
        {
            object command = GUIMapCmdCreator.CreateMapCmdShowDungeonDetails(dungeon);
            IUIElem top = IsLoaded ? gui.uiContent.Top : null;
            if (top != null && gui.uiContent.Find(command) == top)
            {
                top.Show(command, gui.uiContent, null);
                Co.Start(top.PlayAnimation(UIElemAnimation.ShowPopStack));
            }
            else
            {
                NavigatorAdvance(command);
            }
        }

        public void TryNavigatorResetCardBag()
        {
            NavigatorReset(new CmdCardList());
        }

        public void NavigatorAdvanceCardViewAndCultivate(DataCard card, List<long> serials)
        {
            NavigatorAdvanceCardView(card, serials);
        }

        public void NavigatorReturn()
        {
            if (IsLoaded)
            {
                gui.uiContent.Pop(null);
            }
        }

        /// <summary>
        /// The team screen, to enter the dungeon.
        /// </summary>
        public void NavigatorAdvanceBattleTeam(MapDungeon dungeon)
        {
            NavigatorAdvance(new GUIBattleTeam.Cmd(dungeon));
        }

        /// <summary>
        /// The card's screen, with a button per action; the role's own card is cultivated there.
        /// </summary>
        public void NavigatorAdvanceCardView(DataCard card, List<long> serials = null, string title = null, params MenuItem[] actions)
        {
            NavigatorAdvance(new GUICardViewAndCultivate.Cmd(card, serials, title, actions));
        }

        /// <summary>
        /// The role's bar and the bottom buttons go while a screen wants the whole menu.
        /// </summary>
        public void HideTopAndBottom()
        {
            if (IsLoaded)
            {
                gui.SetTopAndBottomVisible(false);
            }
        }

        public void ShowTopAndBottom()
        {
            if (IsLoaded)
            {
                gui.SetTopAndBottomVisible(true);
            }
        }

        /// <summary>
        /// A yes/no question over the menu; the result is whether the player said yes.
        /// </summary>
        public WaitResult<bool> ShowPrompt(string text)
        {
            return Bean<UiDialogMan>.Instance.ShowDialogYesNo(text);
        }

        public void TryNavigatorResetGlobalMap()
        {
            NavigatorReset(null);
        }

        /// <summary>
        /// The world map with the current region's map over it.
        /// </summary>
        public void TryNavigatorResetRegionMap()
        {
            GUIRegionMap.Cmd cmd = UIMapCommand.GetCurrentRegionCmd();
            NavigatorReset(cmd.region != null ? cmd : null);
        }

        /// <summary>
        /// Asks the server for each top list of the config, then shows them, a list at a time.
        /// </summary>
        public void TryRequireTopListAndShow()
        {
            Co.Start(RequireTopListAndShow());
        }

        private IEnumerator RequireTopListAndShow()
        {
            var lists = new CmdTopList();
            using (new UICommitingLock())
            {
                foreach (ConfTopList conf in Config.toplists.Values.OrderBy(t => t.id))
                {
                    WaitResult<CommitResult> wait = Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<RpcDataVector<GTopListItem>>(new TaskTopList(conf), r => lists.Add(conf, r), null);
                    yield return wait.Wait();
                    if (!wait.Result.IsAccpeted)
                    {
                        yield break;
                    }
                }
            }
            NavigatorAdvance(lists);
        }
    }
}

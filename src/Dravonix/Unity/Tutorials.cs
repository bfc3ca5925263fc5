using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The shared part of the tutorials: once the screen is ready, the overlay with the document,
    /// then the steps (by default a page each, the first over the Target); the overlay goes after,
    /// unless a newer tutorial has it. An unforced one leaves the taps to the player.
    /// </summary>
    public abstract class TutorialGuide : TutorialBase
    {
        protected GUITutorialDocument Doc;

        public override IEnumerator Play(ConfTutorial conf)
        {
            yield return WaitReady();
            Tutorial.Begin();
            int session = Tutorial.Session;
            try
            {
                Doc = Tutorial.ShowDocument(conf.tutorial);
                yield return Steps(conf);
            }
            finally
            {
                if (Tutorial.Session == session)
                {
                    Tutorial.End();
                }
            }
        }

        protected abstract IEnumerator WaitReady();

        protected virtual Bounds? Target(ConfTutorial conf)
        {
            return null;
        }

        protected virtual IEnumerator Steps(ConfTutorial conf)
        {
            yield return Page(1, Target(conf));
            yield return Pages(2);
        }

        /// <summary>
        /// The page, the target (if any) highlighted, until TutorialNext.
        /// </summary>
        protected IEnumerator Page(int step, Bounds? target)
        {
            Doc.GoToStep(step);
            if (target.HasValue)
            {
                Highlight(target.Value);
            }
            yield return target.HasValue ? Tutorial.WaitClickHighlight() : Tutorial.WaitClick();
            Tutorial.HideMask();
            Tutorial.HideArrow();
        }

        // The pages from the step on, as many as the locale has.
        protected IEnumerator Pages(int from)
        {
            for (int step = from; Doc.HasStep(step); step++)
            {
                yield return Page(step, null);
            }
        }

        protected void Highlight(Bounds target)
        {
            Tutorial.ShowMaskHoledAndArrowWithHandAt(target);
            if (!Bean<TutorialMan>.Instance.IsTutorialStopEscape())
            {
                Tutorial.SetMaskColliderDisabled();
            }
        }
    }

    // A tutorial of the fight screen; it starts once the board is still.
    public abstract class TutorialFightGuide : TutorialGuide
    {
        protected GUIFight Gui
        {
            get { return Bean<SceneFight>.Instance.GetGui(); }
        }

        protected FightGame Game
        {
            get { return Bean<FightServer>.Instance.Game; }
        }

        public override bool Satisfy()
        {
            return Gui != null && Game != null;
        }

        protected override IEnumerator WaitReady()
        {
            while (Gui != null && (Gui.fightOpMan == null || Gui.fightOpMan.IsLocked()))
            {
                yield return null;
            }
        }

        protected IEnumerable<DataMonster> Monsters
        {
            get { return Game.DungeonMan.state.battle.monsters.Where(m => !m.IsDead); }
        }

        // What the type teaches; the monsters' ways are taught on the first monster.
        protected override Bounds? Target(ConfTutorial conf)
        {
            switch (conf.tutorial)
            {
                case TutorialType.TUTORIAL_TYPE_LEADER_SKILL_CAST: return TutorialFightUtil.GetTeamCardBounds(Gui, 0);
                case TutorialType.TUTORIAL_TYPE_ENDLESS_SKILL: return TutorialFightUtil.GetTeamBounds(Gui);
                case TutorialType.TUTORIAL_TYPE_COLUMN_REMOVE: return CellBounds(CellType.CELL_TYPE_ANY, CellState.CELL_STATE_CROSS);
                case TutorialType.TUTORIAL_TYPE_DROP_BOTTOM: return CellBounds(CellType.CELL_TYPE_DROP_BOTTOM, CellState.CELL_STATE_ANY);
                case TutorialType.TUTORIAL_TYPE_ALERT: return MonsterBounds(Monsters.OrderBy(m => m.countdown).FirstOrDefault());
                default: return MonsterBounds(Monsters.FirstOrDefault());
            }
        }

        protected Bounds? MonsterBounds(DataMonster monster)
        {
            return monster != null ? TutorialFightUtil.GetMonsterBounds(Gui, monster.index) : (Bounds?)null;
        }

        // The cells of the type and state, or null if the board has none.
        protected Bounds? CellBounds(CellType type, CellState state)
        {
            DataCellPos[] cells = Game.BoardMan.board.Filter(DataCellPosSet.All, type, state).ToArray();
            return cells.Length > 0 ? TutorialFightUtil.GetCellBounds(Gui, cells) : (Bounds?)null;
        }

        /// <summary>
        /// The page over the two cells until the player swipes one onto the other; the swap is
        /// made here, and the step ends when the board is still.
        /// </summary>
        protected IEnumerator Swap(int step, DataCellPosPair move)
        {
            Doc.GoToStep(step);
            Highlight(TutorialFightUtil.GetCellBounds(Gui, new[] { move.Pos1, move.Pos2 }));
            yield return TutorialFightUtil.WaitForMoveCell(Gui, move.Pos1, move.Pos2);
            Tutorial.HideArrow();
            Gui.MoveCell(move.Pos1, move.Pos2);
            // Played once the move is made, even if the fight it wins cuts the pages after short.
            Bean<TutorialMan>.Instance.Save();
            yield return TutorialFightUtil.WaitBeforeNextInput(Gui);
        }

        // The page over the card until the player casts its skill, tapping it through the mask.
        protected IEnumerator Cast(int step, int cardIndex)
        {
            Doc.GoToStep(step);
            Highlight(TutorialFightUtil.GetTeamCardBounds(Gui, cardIndex));
            Tutorial.SetMaskHoleTarget(Gui.uiCardList.GetCard(cardIndex).gameObject);
            // A skill cast on a cell takes the board's tap too.
            if (Game.SkillMan.GetSkillEffectByIndex(cardIndex).NeedSelectBoard)
            {
                Tutorial.SetMaskColliderDisabled();
            }
            yield return TutorialFightUtil.WaitForCardSkillCast(Gui, cardIndex);
            Tutorial.SetMaskHoleTarget(null);
            Tutorial.HideArrow();
            // Played once the card is cast, even if the fight it wins cuts the pages after short.
            Bean<TutorialMan>.Instance.Save();
            yield return TutorialFightUtil.WaitBeforeNextInput(Gui);
        }

        // Points at the target and plays the conversation that teaches it.
        protected IEnumerator Teach(Bounds? target, int conversation)
        {
            Doc.Hide();
            if (target.HasValue)
            {
                Highlight(target.Value);
            }
            return Tutorial.PlayWholeConversation(conversation);
        }
    }

    // The first fight: the best move until the player makes it, then the monster that the
    // cards attack. The trainings guide a move the same way, each with its own document.
    public class TutorialFightBasic : TutorialFightGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            DataCellPosPair move = Bean<FightServer>.Instance.FindBestMove();
            yield return move.IsValid ? Swap(1, move) : Page(1, null);
            yield return Page(2, MonsterBounds(Monsters.FirstOrDefault()));
            yield return Pages(3);
        }
    }

    public class TutorialFirstTraining : TutorialFightBasic
    {
    }

    public class TutorialSecondTraining : TutorialFightBasic
    {
    }

    public class TutorialThirdTraining : TutorialFightBasic
    {
    }

    public class TutorialFourthTraining : TutorialFightBasic
    {
    }

    public class TutorialFifthTraining : TutorialFightBasic
    {
    }

    // The first card whose skill can be cast, until the player casts it.
    public class TutorialFirstSkillCast : TutorialFightGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            int card = Enumerable.Range(0, 6).Where(i => Bean<FightServer>.Instance.CanCastSkill(i) == Result.Success).DefaultIfEmpty(-1).First();
            yield return card >= 0 ? Cast(1, card) : Page(1, null);
            yield return Pages(2);
        }
    }

    // The same as a reminder, unforced: the board stays the player's.
    public class TutorialNormalSkillCast : TutorialFirstSkillCast
    {
    }

    public class TutorialLeaderSkillCast : TutorialFightGuide
    {
    }

    public class TutorialEndlessSkill : TutorialFightGuide
    {
    }

    // The cells of the type that is the subject, with the conversation that teaches it.
    public class TutorialSpecialCellType : TutorialFightGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            CellType type = (CellType)conf.trigger_subject_id;
            int conversation;
            Const.special_celltype_conversation.TryGetValue(type, out conversation);
            return Teach(CellBounds(type, CellState.CELL_STATE_ANY), conversation);
        }
    }

    // The cells in the state that is the subject, with the conversation that teaches it.
    public class TutorialSpecialCellState : TutorialFightGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            CellState state = (CellState)conf.trigger_subject_id;
            int conversation;
            Const.special_cellstate_conversation.TryGetValue(state, out conversation);
            return Teach(CellBounds(CellType.CELL_TYPE_ANY, state), conversation);
        }
    }

    public class TutorialColumnRemove : TutorialFightGuide
    {
    }

    public class TutorialDropBottom : TutorialFightGuide
    {
    }

    public class TutorialMonsterTips : TutorialFightGuide
    {
    }

    public class TutorialColorOfSlime : TutorialFightGuide
    {
    }

    public class TutorialSummon : TutorialFightGuide
    {
    }

    public class TutorialAlert : TutorialFightGuide
    {
    }

    // The last living monster; the tap on it makes it the target of the attacks.
    public class TutorialSelectEnemy : TutorialFightGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            DataMonster monster = Monsters.LastOrDefault();
            yield return Page(1, MonsterBounds(monster));
            if (monster != null)
            {
                Gui.SelectMonster(monster.index);
            }
            yield return Pages(2);
        }
    }

    // A tutorial of the main menu; it starts once the region map, if up, has shown its news.
    public abstract class TutorialMenuGuide : TutorialGuide
    {
        protected GUIMainMenu Ui
        {
            get { return Bean<SceneMainMenu>.Instance.GetGui(); }
        }

        protected SceneMainMenu Menu
        {
            get { return Bean<SceneMainMenu>.Instance; }
        }

        public override bool Satisfy()
        {
            return Ui != null;
        }

        protected override IEnumerator WaitReady()
        {
            return MainMenuTutorial.WaitRegionMapAnimation(Ui);
        }

        // On the team screen, the friends who may help, or the team's slots.
        protected override Bounds? Target(ConfTutorial conf)
        {
            GUIBattleTeam team = Ui.uiContent.GetGUIBattleTeam();
            switch (conf.tutorial)
            {
                case TutorialType.TUTORIAL_TYPE_PARTNER: return BoundsOf(team.helpers.transform);
                case TutorialType.TUTORIAL_TYPE_TEAM: return TutorialMan.GetBounds(team.members.Select(m => m.transform));
                default: return null;
            }
        }

        protected T Top<T>() where T : class
        {
            return Ui.uiContent.Top as T;
        }

        protected static Bounds? BoundsOf(Transform target)
        {
            return target != null ? TutorialMan.GetBounds(target) : (Bounds?)null;
        }

        // The page over the target; the tap on it opens what it opens.
        protected IEnumerator Open(int step, Transform target, Action open)
        {
            yield return Page(step, BoundsOf(target));
            open();
        }
    }

    // The lottery's button, then the lottery.
    public class TutorialLottery : TutorialMenuGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            yield return Open(1, Ui.uiNavigator.TransOfButton(ModuleName.MODULE_NAME_LOTTERY), () => Menu.NavigatorReset(new GUILottery.Cmd()));
            yield return Pages(2);
        }
    }

    public class TutorialCashTriggeredLottery : TutorialLottery
    {
    }

    // The region the role is at on the world map, then its map.
    public class TutorialContinueMission : TutorialMenuGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            GUIGlobalMap world = Top<GUIGlobalMap>();
            MapRegion region = Bean<MapMan>.Instance.GetCurrentWorldRegion();
            yield return Open(1, world != null && region != null ? world.TransOfRegion(region) : null, () =>
            {
                // The role's region, not the one that was last shown.
                UIMapCommand.SetCurrentRegionCmd(null);
                Menu.TryNavigatorResetRegionMap();
            });
            yield return Pages(2);
        }
    }

    // The world map's Activity button, then the activity map with the regions of the first
    // building whose activity is open.
    public class TutorialActivity : TutorialMenuGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            GUIGlobalMap world = Top<GUIGlobalMap>();
            int building = Enumerable.Range(0, 4).FirstOrDefault(i => Bean<MapMan>.Instance.GetActiveActivityRegions(i).Count > 0);
            yield return Open(1, world != null ? world.transform.Find("Activity") : null, () => Menu.NavigatorAdvance(new GUIMapCmdShowActivityRegions(building)));
            yield return Pages(2);
        }
    }

    public class TutorialPartner : TutorialMenuGuide
    {
    }

    public class TutorialTeam : TutorialMenuGuide
    {
    }

    // The tasks have no screen here: the document alone.
    public class TutorialTask : TutorialMenuGuide
    {
    }

    // The way to the dungeon of the subject (else the role's): region, dungeon, team screen.
    public class TutorialDungeonList : TutorialMenuGuide
    {
        protected override IEnumerator Steps(ConfTutorial conf)
        {
            MapMan map = Bean<MapMan>.Instance;
            MapDungeon dungeon = map.GetMapDungeon(conf.trigger_subject_id) ?? map.GetCurrentWorldDungeon();
            GUIGlobalMap world = Top<GUIGlobalMap>();
            if (dungeon == null)
            {
                yield break;
            }
            if (world != null)
            {
                yield return Open(1, world.TransOfRegion(dungeon.Region), () => Menu.NavigatorAdvance(new GUIRegionMap.Cmd(dungeon.Region, 0, 0, null)));
            }
            GUIRegionMap regionMap = Top<GUIRegionMap>();
            yield return Open(2, regionMap != null ? regionMap.TransOfDungeon(dungeon.dungeonid) : null, () => Menu.NavigatorAdvanceBattleTeam(dungeon));
            // The way is shown; a tutorial of the team screen may cut the rest off.
            Bean<TutorialMan>.Instance.Save();
            yield return Pages(3);
        }
    }

    // The same way, unforced: the player may go elsewhere, and a forced tutorial cuts it off.
    public class TutorialUnforcedDungeonList : TutorialDungeonList
    {
    }
}

/*
 * Replays one fight log entry. It tests the entry's runtime type against six action types and
 * calls the matching overload, which forwards to the GUIFight method for that action and returns
 * its Result. Any other entry, including null, throws NotSupportedException. FightOpMan uses it
 * both for replay steps and for queued actions.
 */
using System;
using UnityEngine;

namespace Dravonix.Unity
{
    public class ReplayOperation
    {
        public static Result DoAction(GUIFight gui, DataFightLogItem item)
        {
            // The first matching test wins, so if one action type derived from another, the
            // earlier test would take it.
            if (item is DataFightLogActionCastSkill)
            {
                return DoAction(gui, item as DataFightLogActionCastSkill);
            }
            if (item is DataFightLogActionMoveCell)
            {
                return DoAction(gui, item as DataFightLogActionMoveCell);
            }
            if (item is DataFightLogActionRevive)
            {
                return DoAction(gui, item as DataFightLogActionRevive);
            }
            if (item is DataFightLogActionSelectTarget)
            {
                return DoAction(gui, item as DataFightLogActionSelectTarget);
            }
            if (item is DataFightLogActionExplodeBombs)
            {
                return DoAction(gui, item as DataFightLogActionExplodeBombs);
            }
            if (item is DataFightLogActionKillMonsters)
            {
                return DoAction(gui, item as DataFightLogActionKillMonsters);
            }
            throw new NotSupportedException();
        }

        static Result DoAction(GUIFight gui, DataFightLogActionCastSkill cast)
        {
            return gui.CastSkill(cast.cardIndex, cast.skillPos);
        }

        static Result DoAction(GUIFight gui, DataFightLogActionMoveCell move)
        {
            // Builds both cell positions from the logged row and column pairs.
            return gui.MoveCell(new DataCellPos(move.row1, move.col1), new DataCellPos(move.row2, move.col2));
        }

        static Result DoAction(GUIFight gui, DataFightLogActionRevive revive)
        {
            return gui.Revive();
        }

        static Result DoAction(GUIFight gui, DataFightLogActionSelectTarget target)
        {
            return gui.SelectMonster(target.targetPos);
        }

        static Result DoAction(GUIFight gui, DataFightLogActionExplodeBombs explode)
        {
            // This overload and the kill overload read no fields; the entry's type alone selects
            // the call.
            return gui.TutorialExplodeBombs();
        }

        static Result DoAction(GUIFight gui, DataFightLogActionKillMonsters kill)
        {
            return gui.TutorialKillMonsters();
        }
    }
}

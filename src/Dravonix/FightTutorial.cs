/*
 * Fires tutorial triggers during a fight, using the current dungeon id read from the FightServer
 * singleton. TriggerCellTutorial checks a cell's type and state against the config tables of
 * special cells. It skips dungeon 0 and any dungeon on an ignore list. TriggerSkillTutorial fires
 * the cast-skill triggers for each skill slot that can currently be cast. Both send a trigger
 * kind, a value and a flag to the TutorialMan singleton.
 */
using System;
using System.Linq;
using UnityEngine;
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;

namespace Dravonix
{
    public class FightTutorial
    {
        public static void TriggerCellTutorial(DataCell cell)
        {
            int dungeonId = Bean<FightServer>.Instance.GetDungeonId();
            // A dungeon id of 0 returns at once, as does any id found in the ignore list, so
            // neither table is consulted.
            if (dungeonId == 0 || Enumerable.Contains(Config.tutorialconst.specialcell_ignore_dungeons, dungeonId))
            {
                return;
            }

            // The type check and the state check are independent, so one cell can fire both
            // triggers, type first.
            if (Config.tutorialconst.special_celltype_conversation.ContainsKey(cell.type))
            {
                Bean<TutorialMan>.Instance.Trigger(TutorialTrigger.TUTORIAL_TRIGGER_SPECIAL_CELL_TYPE, (int) cell.type, true);
            }

            if (Config.tutorialconst.special_cellstate_conversation.ContainsKey(cell.state))
            {
                Bean<TutorialMan>.Instance.Trigger(TutorialTrigger.TUTORIAL_TRIGGER_SPECIAL_CELL_STATUS, (int) cell.state, true);
            }
        }

        public static void TriggerSkillTutorial()
        {
            // Checks indices 0 to 5. Each castable index sends both triggers again, so three
            // castable indices send the same pair three times with the same dungeon id.
            for (int i = 0; i < 6; i ++)
            {
                if (Bean<FightServer>.Instance.CanCastSkill(i) == Result.SUCCESS)
                {
                    int dungeonId = Bean<FightServer>.Instance.GetDungeonId();
                    if (dungeonId != 0)
                    {
                        Bean<TutorialMan>.Instance.Trigger(
                            TutorialTrigger.TUTORIAL_TRIGGER_CAST_SKILL, dungeonId, true);

                        Bean<TutorialMan>.Instance.Trigger(
                            TutorialTrigger.TUTORIAL_TRIGGER_UNFORCED_CAST_SKILL, dungeonId, false);
                    }
                }
            }
        }
    }
}

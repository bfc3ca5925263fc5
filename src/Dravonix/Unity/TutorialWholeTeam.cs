/*
 * Shows the team document, waits 0.3 seconds, then activates the team screen's tutorial bounds
 * object so the mask can be holed around it. After any click it hides that object and the document
 * and ends.
 */
using UnityEngine;
using System.Collections;

namespace Dravonix.Unity
{
    public class TutorialWholeTeam : TutorialBase
    {
        public override IEnumerator Play (ConfTutorial conf)
        {
            GUIMainMenu ui = Bean<SceneMainMenu>.Instance.GetGui();
            if (ui == null) {
                yield break;
            }

            Tutorial.Begin();
            GUIBattleTeam battleTeam = ui.uiContent.GetGUIBattleTeam();
            GUITutorialDocument doc = Tutorial.ShowDocument(TutorialType.TUTORIAL_TYPE_TEAM);
            doc.Hide();
            yield return new WaitForSeconds(0.3f);
            // The object is activated before GetBounds so there is something to measure, and it is
            // hidden again after the click.
            battleTeam.tutorialBounds.SetActiveEx(true);
            Tutorial.ShowMaskHoled(TutorialMan.GetBounds(battleTeam.tutorialBounds.transform));
            Tutorial.HideArrow();
            doc.GoToStep(1);
            yield return Tutorial.WaitClick();
            battleTeam.tutorialBounds.SetActiveEx(false);
            doc.Hide();
            Tutorial.End();
        }
    }
}

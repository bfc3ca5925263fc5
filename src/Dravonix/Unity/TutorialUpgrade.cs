/*
 * Guides the player through upgrading a card: open the card bag from the navigator, pick the
 * upgradable card, press level-up, then point at the button for the next card. Satisfy keeps the
 * tutorial from triggering when no card can be upgraded. Each step holes the mask and shows the
 * arrow at a target, waits for a click there, and then performs the action in code. Between
 * screens it waits for animation checkpoints so bounds are measured only once the next screen is
 * ready.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Dravonix.Unity
{
    public class TutorialUpgrade : TutorialBase
    {
        public override bool Satisfy ()
        {
            return UpgradableCard() != null;
        }
        public override IEnumerator Play (ConfTutorial conf)
        {
            GUIMainMenu ui = Bean<SceneMainMenu>.Instance.GetGui();
            // Without the main menu GUI the tutorial ends before Begin, so no End is needed.
            if (ui == null) {
                yield break;
            }

            Tutorial.Begin();

            yield return MainMenuTutorial.WaitRegionMapAnimation(ui);

            GUITutorialDocument doc = Tutorial.ShowDocument(conf.tutorial);
            yield return StepGotoCardBag(ui, doc);
            yield return StepSelectCard(ui, doc);
            yield return StepDoUpgrade(ui, doc);
            yield return StepNextCard(ui);

            Tutorial.End();
        }

        private IEnumerator StepGotoCardBag (GUIMainMenu ui, GUITutorialDocument doc)
        {
            doc.GoToStep(1);
            Tutorial.ShowMaskHoledAndArrowWithHandAt(TutorialMan.GetBounds(ui.uiNavigator.TransOfButton(ModuleName.MODULE_NAME_CARD_BAG)));
            yield return Tutorial.WaitClickHighlight();
            // The highlighted click is taken by the tutorial, so the navigation is done here in
            // code.
            Bean<SceneMainMenu>.Instance.TryNavigatorResetCardBag();
            doc.Hide();
        }

        private IEnumerator StepSelectCard (GUIMainMenu ui, GUITutorialDocument doc)
        {
            GUICardPack cardPack = ui.uiContent.GetGUICardPack();
            // Card bounds are measured only after the inventory reports ready.
            yield return Tutorial.WaitForAnimationCheckpoint(TutorialPoint.InventoryReady).Wait();
            // The card is chosen again because card state may have changed since Satisfy ran.
            DataCard upgradecard = UpgradableCard();
            doc.GoToStep(2);
            Tutorial.ShowMaskHoledAndArrowWithHandAt(cardPack.BoundsOfCard(upgradecard));
            yield return Tutorial.WaitClickHighlight();
            Tutorial.HideMask();
            Tutorial.HideArrow();
            doc.Hide();
            // The serials of all owned cards are passed together with the chosen card.
            List<long> serialList = Bean<GameData>.Instance.net.card.Cards.Select(card => card.serial).ToList();
            Bean<SceneMainMenu>.Instance.NavigatorAdvanceCardViewAndCultivate(upgradecard, serialList);
            yield return Tutorial.WaitForAnimationCheckpoint(TutorialPoint.UpgradeUIReady).Wait();
        }

        private IEnumerator StepDoUpgrade (GUIMainMenu ui, GUITutorialDocument doc)
        {
            GUICardViewAndCultivate cardView = ui.uiContent.GetGUICardViewAndCultivate();
            // The mask hole covers the card info and the level-up button together, while the arrow
            // points only at the button.
            Bounds infoBound = TutorialMan.GetBounds(cardView.TransOfCardAndInfo());
            Bounds btnBound = TutorialMan.GetBounds(cardView.btnLevelUp.transform);
            infoBound.Encapsulate(btnBound);
            doc.GoToStep(4);
            Tutorial.ShowMaskHoled(infoBound);
            Tutorial.ShowArrowAt(btnBound);
            yield return Tutorial.WaitClickHighlight();
            Tutorial.HideMask();
            Tutorial.HideArrow();
            cardView.DoLevelUp();
            // History is saved right after the level-up, so leaving during the next step does not
            // replay the tutorial.
            Bean<TutorialMan>.Instance.Save();
            doc.Hide();
        }

        private IEnumerator StepNextCard (GUIMainMenu ui)
        {
            GUICardViewAndCultivate cardView = ui.uiContent.GetGUICardViewAndCultivate();
            Tutorial.ShowArrowAt(TutorialMan.GetBounds(cardView.btnShowLeft.transform));
            Tutorial.HideMask();
            // The mask is hidden and its collider disabled, so the player can tap freely; the wait
            // ends at the close checkpoint or after 4, whichever comes first.
            Tutorial.SetMaskColliderDisabled();
            yield return Tutorial.WaitOrTimeOut(Tutorial.WaitForAnimationCheckpoint(TutorialPoint.CloseCardView).Wait(), 4);
        }

        /// <summary>
        /// Prefers the configured tutorial card and falls back to the default team's leader;
        /// returns null when neither can be upgraded.
        /// </summary>
        private DataCard UpgradableCard ()
        {
            DataCard tutorialCard = Bean<GameData>.Instance.net.card.FindTutorialUpgradeCard(Const.upgrade_find_card_id);
            if (tutorialCard != null && Bean<CardMan>.Instance.CanUpgradeCard(tutorialCard.serial) == CardCantUpgradeReason.can_upgrade) {
                return tutorialCard;
            }
            DataCard leader = Bean<TeamMan>.Instance.DefaultTeam.Leader;
            if (leader != null && Bean<CardMan>.Instance.CanUpgradeCard(leader.serial) == CardCantUpgradeReason.can_upgrade) {
                return leader;
            }
            return null;
        }
    }
}

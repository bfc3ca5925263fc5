/*
 * Helpers for fight tutorials: they measure on-screen boxes around fight UI parts (team panel,
 * cards, board cells, monsters) for the tutorial mask and arrow, and provide coroutines that
 * finish when a player action or fight state occurs. Boxes seen by the 3D UI or dungeon camera are
 * mapped into the 2D UI camera with UIUtils.TransformBounds, so they match the mask's space. Most
 * waits poll state once per frame by yielding null; the checkpoint wait instead registers a
 * one-shot listener on SceneFight.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using UnityEngine;

namespace Dravonix.Unity
{
    public static class TutorialFightUtil
    {
        public static void SetTeamInfoButtonVisible (GUIFight gui, bool visible)
        {
            gui.uiCardStatusPanel.trigger.gameObject.SetActive(visible);
            gui.uiCardStatusPanel.gameObject.SetActive(visible);
        }

        public static Bounds GetTeamBounds (GUIFight gui)
        {
            // Widgets are excluded, so only collider boxes count; the result is then moved from
            // the 3D UI camera's view into the 2D UI camera's.
            Bounds bound = TutorialMan.GetBounds(gui.cardList.transform, false);
            bound = UIUtils.TransformBounds(bound, gui.ui3DCamera, gui.ui2DCamera);
            return bound;
        }

        public static Bounds GetTeamCardBounds (GUIFight gui, int cardIndex)
        {
            Bounds bound = TutorialMan.GetBounds(gui.uiCardList.GetCard(cardIndex).trans, false);
            return UIUtils.TransformBounds(bound, gui.ui3DCamera, gui.ui2DCamera);
        }

        public static Bounds GetScene3DBounds (GUIFight fight, GameObject root)
        {
            Bounds bound = TutorialMan.GetBounds(root.transform);
            // The monster is drawn by the dungeon camera, so its box is mapped from that camera
            // into the camera that renders the NGUI layer.
            bound = UIUtils.TransformBounds(bound, fight.uiDungeonContainer.cameraDungeon, NGUITools.FindCameraForLayer(UiMan.LayerNGUI));
            return bound;
        }

        public static Bounds GetUi3DBounds (GUIFight fight, GameObject root)
        {
            Bounds bound = TutorialMan.GetBounds(root.transform);
            bound = UIUtils.TransformBounds(bound, fight.ui3DCamera, NGUITools.FindCameraForLayer(UiMan.LayerNGUI));
            return bound;
        }

        public static Bounds GetCellBounds (GUIFight gui, DataCellPos[] pos)
        {
            // Union of the widget and collider boxes of every listed cell, taken as measured with
            // no camera conversion.
            return TutorialMan.GetBounds(pos.Select(p => gui.uiBoard.GetCell(p).mTrans).ToArray());
        }

        public static Bounds GetCellBounds (GUIFight gui, DataCellPos pos)
        {
            return TutorialMan.GetBounds(gui.uiBoard.GetCell(pos).mTrans);
        }

        public static Bounds GetMonsterBounds (GUIFight gui, int monsterIndex)
        {
            GUIMonster monster = gui.dungeonSceneMan.currentScene.GetMonster(monsterIndex);
            GUIMonsterHud hud = gui.uiMonsterHudList.GetMonsterHud(monsterIndex);
            // Starts from the monster's box; without a monster, a zero-size box at the origin.
            Bounds bound = monster != null ? GetScene3DBounds(gui, monster.gameObject) : new Bounds();
            // When the monster has a HUD, its box is merged in so one highlight covers both the
            // monster and its HUD.
            if (hud != null) {
                bound.Encapsulate(GetUi3DBounds(gui, hud.gameObject));
            }
            return bound;
        }

        public static IEnumerator WaitBeforeNextInput (GUIFight gui)
        {
            // The mask is hidden so the player can act, then the coroutine waits until fight
            // operations unlock, which is when the next input is accepted.
            Bean<SceneTutorial>.Instance.HideMask();
            while (gui.fightOpMan.IsLocked()) {
                yield return null;
            }
        }

        public static IEnumerator WaitForMoveCell (GUIFight gui, DataCellPos pos1, DataCellPos pos2)
        {
            var ngui = NGUITools.FindCameraForLayer(UiMan.LayerNGUI);
            GUIBoard board = gui.uiBoard;
            // Repeats until a swipe matches the required move; any other swipe is ignored and the
            // wait starts again.
            while (true) {
                var swipe = Bean<SceneTutorial>.Instance.WaitSwipeHighlight(50);
                yield return swipe.Wait();
                var gesture = swipe.Result;
                // The swipe start is turned from screen coordinates into the input manager's local
                // space so CalcCellIndex can map it to a board row and column.
                Vector3 world = ngui.ScreenToWorldPoint(gesture.start);
                Vector3 startPos = gui.inputMan.transform.InverseTransformPoint(world);
                MoveDirection direction = DragMan.CalcDragDirection(gesture.start, gesture.end);
                // The required direction runs from pos1's cell position to pos2's.
                MoveDirection dirRequire = DragMan.CalcDragDirection(board.CalcCellPos(pos1.Row, pos1.Col),
                    board.CalcCellPos(pos2.Row, pos2.Col));
                int row, col;
                gui.uiBoard.CalcCellIndex(startPos, out row, out col);
                // Either end of the pair may be dragged: from pos1 in the required direction, or
                // from pos2 in the reverse one. For pos1 (2,3) and pos2 (2,4), a swipe that starts
                // on (2,4) must go opposite to the pos1-to-pos2 direction.
                if ((row == pos1.Row && col == pos1.Col && direction == dirRequire)
                    || (row == pos2.Row && col == pos2.Col && direction == dirRequire.Reverse())) {
                    break;
                }
            }
        }

        public static WaitResult<GameObject> WaitForFightAnimationCheckpoint (string name, float waitTime = 5)
        {
            // A non-negative waitTime gives a result that also finishes on timeout; a negative one
            // waits only for the checkpoint.
            var r = waitTime >= 0
                        ? new WaitResultOrTimeout<GameObject>(waitTime)
                        : new WaitResult<GameObject>();
            // The delegate is declared first so the lambda can name itself and unregister after
            // the first checkpoint with a matching name; other names are ignored.
            Action<string, GameObject> listener = null;
            listener = (n, o) => {
                if (name == n) {
                    r.SetFinish(o);
                    Bean<SceneFight>.Instance.RemoveAnimationCheckpointListener(listener);
                }
            };
            Bean<SceneFight>.Instance.AddAnimationCheckpointListener(listener);
            return r;
        }

        public static IEnumerator WaitForCardSkillReady (GUIFight gui, int cardIndex)
        {
            GUIFightCard uiCard = gui.uiCardList.GetCard(cardIndex);
            while (!uiCard.Data.IsCardSkillReady()) {
                yield return null;
            }
        }

        public static IEnumerator WaitForCardSkillCast (GUIFight gui, int cardIndex)
        {
            GUIFightCard uiCard = gui.uiCardList.GetCard(cardIndex);
            // Passing -1 means the checkpoint wait has no timeout.
            WaitResult<GameObject> wait = WaitForFightAnimationCheckpoint("CardAttack", -1);
            // Ends on whichever comes first: the skill stops being ready, the card leaves the
            // active hierarchy, or a "CardAttack" checkpoint fires.
            while (uiCard.Data.IsCardSkillReady() && uiCard.gameObject.activeInHierarchy && !wait.IsFinished) {
                yield return null;
            }
        }
    }
}

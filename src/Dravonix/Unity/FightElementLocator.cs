/*
 * Converts positions of fight screen elements into the local coordinates of the fight panel: board
 * cells, cards, attack stores, the player's HP bar and monsters. Board cells, stores and the HP
 * bar are converted through transforms alone. Cards and monsters are seen by the 3D camera. Their
 * world points are projected to the screen with the 3D camera, turned back into world space with
 * the 2D camera, and then brought into the panel with its inverse transform.
 */
using UnityEngine;
using Dravonix.Unity;

namespace Dravonix.Unity
{
    public class FightElementLocator
    {
        private readonly GUIFight gui;

        public FightElementLocator(GUIFight gui)
        {
            this.gui = gui;
        }

        public Vector2 GetCellPos(int row, int col)
        {
            Vector2 cellPos = gui.uiBoard.CalcCellPos(row, col);
            Vector2 relativePos = GameObjectUtil.GetRelativePos(
                gui.uiFightPanel.transform,
                gui.uiBoard.transform,
                cellPos);
            return relativePos;
        }

        public Vector2 GetCellPos(DataCellPos cellPos)
        {
            return GetCellPos(cellPos.Row, cellPos.Col);
        }

        public Vector2 GetCardPos(int cardIndex)
        {
            Vector3 worldPos = gui.cardList.transform.TransformPoint(gui.uiCardList.GetCardPos(cardIndex));
            // The cast to Vector2 drops the screen depth, so ScreenToWorldPoint receives z = 0.
            Vector2 screenPos = (Vector2)gui.ui3DCamera.WorldToScreenPoint(worldPos);
            Vector3 worldPos2D = gui.ui2DCamera.ScreenToWorldPoint(screenPos);
            Vector2 localPos = gui.uiFightPanel.transform.InverseTransformPoint(worldPos2D);
            return localPos;
        }

        public Vector2 GetStorePos(CellType type)
        {
            Vector2 storePos = gui.uiAttackStore.GetStorePos(type);
            Vector3 worldPos = gui.uiAttackStore.transform.TransformPoint(storePos);
            Vector2 localPos = gui.uiFightPanel.transform.InverseTransformPoint(worldPos);
            return localPos;
        }

        public Vector2 CalcHpBarPos()
        {
            // Uses the origin of the HP bar's own transform and expresses it relative to the fight
            // panel.
            Vector2 pos = Vector2.zero;
            Vector2 relativePos = GameObjectUtil.GetRelativePos(
                gui.uiFightPanel.transform,
                gui.uiPlayerHpBar.transform,
                pos);
            return relativePos;
        }

        public Vector2 CalcMonsterPos(int monsterIndex)
        {
            GUIMonster monster = gui.dungeonSceneMan.currentScene.GetMonster(monsterIndex);
            if (monster != null)
            {
                Vector2 monsterPos = gui.ui2DCamera.ScreenToWorldPoint(
                    gui.ui3DCamera.WorldToScreenPoint(monster.transform.position));
                monsterPos = gui.uiFightPanel.transform.InverseTransformPoint(monsterPos);
                // Shifts the point 50 units up on y in panel space.
                monsterPos += new Vector2(0, 50);
                return monsterPos;
            }
            // Vector2.zero is returned when the current scene has no monster for the index.
            return Vector2.zero;
        }
    }
}

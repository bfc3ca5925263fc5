/*
 * Moves an avatar object across the region map. SetPos places it at once, and MoveTo tweens it
 * along a curve through a randomly offset midpoint. Both pin the depth to the z the object had at
 * construction. Update passes the object's world position to the rendered map avatar each call.
 */
using UnityEngine;

namespace Dravonix.Unity
{
    public class MapAvatar
    {
        private readonly GameObject go;
        private readonly Transform goTrans;
        private readonly float globalZ;
        private GUIMainMenu mainMenu;
        private Vector3 moveFrom;
        private Vector3 moveTarget;

        public MapAvatar(GameObject go)
        {
            this.go = go;
            this.goTrans = go.transform;
            this.globalZ = goTrans.position.z;
        }

        public void MoveTo(Vector3 pos)
        {
            go.SetActiveEx(true);
            Vector3 from = goTrans.localPosition;
            // The target is converted into the parent's local space so it matches the local start
            // point; then the z is pinned.
            Vector3 to = To2DGlobalPos(goTrans.parent.InverseTransformPoint(pos));
            float distance = (from - to).magnitude;
            BeizerPathTweener.Begin(go, 1, from, CalcRandMidPos(from, to, distance), to);
        }

        public void SetPos(Vector3 pos)
        {
            go.SetActiveEx(true);
            goTrans.position = To2DGlobalPos(pos);
        }

        public void Update()
        {
            mainMenu = Bean<SceneMainMenu>.Instance.GetGui();
            if (mainMenu != null)
            {
                mainMenu.uiRender3dToTexture.uiMapAvatar.SetDirectionAsUpdatePos(go.transform.position);
            }
        }

        private Vector2 CalcRandMidPos(Vector2 startPos, Vector2 endPos, float randomCircle)
        {
            Vector2 mid = (startPos + endPos) / 2;  //与起点终点距离相等的位置
            // Each axis shifts by Rand.Random() times the distance, minus half the distance.
            // Example: moving from (0,0) to (4,0), the midpoint (2,0) moves up to 2 either way if
            // Rand.Random yields values from 0 to 1. Longer moves therefore curve more.
            mid += new Vector2(Rand.Random() * randomCircle - randomCircle / 2, Rand.Random() * randomCircle - randomCircle / 2);
            return mid;
        }

        private Vector3 To2DGlobalPos(Vector3 pos)
        {
            pos.z = globalZ;
            return pos;
        }
    }
}

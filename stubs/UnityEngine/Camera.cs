// Stand-in for the Unity engine (not Unity itself): a camera that draws nothing. It is an
// orthographic view whose screen origin (bottom left) is at its object's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Not Unity's: screen pixels to a world unit.
        /// </summary>
        public float pixelsPerUnit = 1;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * pixelsPerUnit, d.y * pixelsPerUnit, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x / pixelsPerUnit, position.y / pixelsPerUnit, position.z);
        }
    }
}

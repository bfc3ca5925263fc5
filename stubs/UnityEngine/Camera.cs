// Stand-in for the Unity engine (not Unity itself): a camera that draws nothing. It is an
// orthographic view whose screen origin (bottom left) is at its object's position.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Here a fixed screen, in the points that taps have.
        /// </summary>
        public static readonly int height = 1000;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Half the view's height in world units; by default a screen point is a world unit.
        /// </summary>
        public float orthographicSize = Screen.height / 2f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float points = Screen.height / (2 * orthographicSize);
            return new Vector3(d.x * points, d.y * points, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float points = Screen.height / (2 * orthographicSize);
            return transform.position + new Vector3(position.x / points, position.y / points, position.z);
        }
    }
}

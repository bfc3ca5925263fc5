/*
 * Maps the input device interface onto mouse button 0 and the live mouse position, so Update has
 * nothing to poll.
 */
using UnityEngine;

namespace Dravonix.UI
{
    public class MouseInputDevice : IInputDevice
    {
        public void Update()
        {
        }

        public bool IsPressed()
        {
            return Input.GetMouseButton(0);
        }

        public Vector2 InputPos()
        {
            return Input.mousePosition;
        }
    }
}

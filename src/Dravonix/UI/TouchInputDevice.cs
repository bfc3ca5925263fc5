/*
 * Follows one finger at a time for the input device interface. While no finger is held, Update
 * scans the current touches and latches one that is in an active phase. After that it follows only
 * that finger id until it ends, is cancelled or is no longer listed, and then clears the press.
 * IsPressed and InputPos return what the last Update stored, so Update must run each frame before
 * they are read.
 */
using UnityEngine;

namespace Dravonix.UI
{
    public class TouchInputDevice : IInputDevice
    {
        private bool isTouched;
        private int fingerId;
        private Vector2 touchPos;

        public void Update()
        {
            if (isTouched)
            {
                isTouched = IsFingerTouched(fingerId, out touchPos);
            }
            else
            {
                // There is no break, so if several touches are active, the last active one in the
                // list is latched.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (IsTouched(touch))
                    {
                        isTouched = true;
                        fingerId = touch.fingerId;
                        touchPos = touch.position;
                    }
                }
            }
        }

        public bool IsPressed()
        {
            return isTouched;
        }

        public Vector2 InputPos()
        {
            return touchPos;
        }

        private bool IsFingerTouched(int fingerId, out Vector2 pos)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.fingerId == fingerId)
                {
                    pos = touch.position;
                    return IsTouched(touch);
                }
            }
            // When the finger is no longer listed, the stored position drops to zero along with
            // the press.
            pos = Vector2.zero;
            return false;
        }

        /// <summary>
        /// Ended and Canceled are the phases that count as released.
        /// </summary>
        private static bool IsTouched(Touch touch)
        {
            return touch.phase == TouchPhase.Began
                || touch.phase == TouchPhase.Moved
                || touch.phase == TouchPhase.Stationary;
        }
    }
}

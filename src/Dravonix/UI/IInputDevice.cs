using UnityEngine;

namespace Dravonix.UI
{
    /// <summary>
    /// One pointer on the board: a finger or the mouse.
    /// </summary>
    public interface IInputDevice
    {
        void Update();
        bool IsPressed();
        Vector2 InputPos();
    }
}

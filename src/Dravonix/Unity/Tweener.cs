/*
 * Base class for the tween components; each must provide Reset, and each shown one disables itself
 * there.
 */
using UnityEngine;

namespace Dravonix.Unity
{
    public abstract class Tweener : MonoBehaviour
    {
        public abstract void Reset();
    }
}

/*
 * Detects whether the DisableDrop switch changed between two points: Begin records its value, and
 * End compares against it, returning DisableDrop in the flag set if it differs and None otherwise.
 */
using System;

namespace Dravonix
{
    public class PlayerPropertyChangeTracker
    {
        [Flags]
        public enum Changed
        {
            None                        = 0,
            DisableDrop                 = 1<<0,
        }

        private bool disableDrop;

        public PlayerPropertyChangeTracker()
        {
                
        }

        public void Begin(PlayerPropertyChangeMap start)
        {
            this.disableDrop = start.switches.DisableDrop;
        }

        public Changed End(PlayerPropertyChangeMap end)
        {
            Changed changed = Changed.None;
            if (this.disableDrop != end.switches.DisableDrop)
            {
                changed |= Changed.DisableDrop;
            }
            return changed;
        }
    }
}

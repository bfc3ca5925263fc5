/*
 * Acts as a cursor over a fight log's actions and state checksums, which Reset copies into arrays.
 * GetNext hands out actions in order and advances pos. GetCurrentCheckSum reads at the advanced
 * position, so the checksum at index k pairs with the state after k actions. Paused is only a flag
 * for callers; GetNext keeps returning entries while it is set.
 */
namespace Dravonix.Unity
{
    public class ReplayOperationStream
    {
        private bool paused = false;

        private int pos = 0;
        private DataFightLogItem[] queue;
        private DataFightStateCheckSum[] checksums;

        public void Reset(DataFightLog log)
        {
            this.queue = log.actions.ToArray();
            this.checksums = log.checksums.ToArray();
            paused = false;
            pos = 0;
        }

        public void Clear()
        {
            this.queue = null;
            this.checksums = null;
            paused = false;
            pos = 0;
        }

        public void SetPos(int step)
        {
            // There is no range check. A step past the end makes GetNext return null at once, and
            // a negative step throws on the next GetNext.
            pos = step;
        }

        public bool HasReplay()
        {
            // A cleared stream has no queue; a reset one always has one, even if it is empty.
            return queue != null;
        }

        public DataFightLogItem GetNext()
        {
            if (queue != null && pos < queue.Length)
            {
                return queue[pos++];
            }
            return null;
        }

        public void Pause()
        {
            paused = true;
        }

        public bool IsPaused()
        {
            return paused;
        }

        public DataFightStateCheckSum GetCurrentCheckSum()
        {
            // Returns null when there is no checksum for the position, including after Clear.
            if (checksums != null && pos < checksums.Length)
            {
                return checksums[pos];
            }
            return null;
        }
    }
}

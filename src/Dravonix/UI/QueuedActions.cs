/*
 * Holds fight log actions first in, first out, for later running; GetNext takes from the front and
 * returns null when empty. Queuing a skill cast first drops the earliest queued cast with the same
 * card index. While casts enter only through QueueCastSkill, each index therefore has at most one
 * pending cast, and it moves to the back.
 */
using System.Collections.Generic;

namespace Dravonix.UI
{
    public class QueuedActions
    {
        public List<DataFightLogItem> actions = new List<DataFightLogItem>();

        public int Count
        {
            get { return actions.Count; }
        }

        public void Clear()
        {
            actions.Clear();
        }

        public void QueueCastSkill(int index, DataCellPos pos)
        {
            // Example: with [cast 2, move, cast 3], QueueCastSkill(2, p) gives [move, cast 3, cast
            // 2 at p].
            RemoveCast(index);
            actions.Add(new DataFightLogActionCastSkill { cardIndex = index, skillPos = pos });
        }

        private void RemoveCast(int index)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                DataFightLogItem item = actions[i];
                if (item is DataFightLogActionCastSkill)
                {
                    DataFightLogActionCastSkill cast = item as DataFightLogActionCastSkill;
                    if (cast.cardIndex == index)
                    {
                        actions.RemoveAt(i);
                        // Stops after the first match, so only one entry is removed per call.
                        break;
                    }
                }
            }
        }

        public DataFightLogItem GetNext()
        {
            if (actions.Count > 0)
            {
                DataFightLogItem item = actions[0];
                actions.RemoveAt(0);
                return item;
            }
            return null;
        }
    }
}

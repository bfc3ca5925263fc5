/*
 * Gives a list of ints the IMarshal read and write that OctetsStream uses.
 */
using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// A list of ints, written as a compact count and then each int.
    /// </summary>
    public class IntVector : List<int>, LANRAREL.Marshal.IMarshal
    {
        public OctetsStream marshal(OctetsStream os)
        {
            // For example, [1, 2, 3] takes one count byte, 0x03, plus 12 bytes of ints, 13 bytes
            // in all.
            os.marshal_compact_uint32((uint)Count);
            foreach (int item in this)
            {
                os.marshal(item);
            }
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            uint size = os.unmarshal_compact_uint32();
            // The list is cleared first so that reading into a used vector replaces its contents
            // instead of appending.
            Clear();
            for (uint i = 0; i < size; i++)
            {
                Add(os.unmarshal_int());
            }
            return os;
        }

        public object Clone()
        {
            IntVector copy = new IntVector();
            copy.AddRange(this);
            return copy;
        }
    }
}

using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// A list of marshallable values, written as a compact count and then each element.
    /// </summary>
    public class RpcDataVector<T> : List<T>, LANRAREL.Marshal.IMarshal where T : LANRAREL.Marshal.IMarshal, new()
    {
        public OctetsStream marshal(OctetsStream os)
        {
            os.marshal_compact_uint32((uint)Count);
            foreach (T item in this)
            {
                item.marshal(os);
            }
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            uint size = os.unmarshal_compact_uint32();
            Clear();
            for (uint i = 0; i < size; i++)
            {
                T item = new T();
                item.unmarshal(os);
                Add(item);
            }
            return os;
        }

        /// <summary>
        /// A deep copy: each element is cloned.
        /// </summary>
        public object Clone()
        {
            RpcDataVector<T> copy = new RpcDataVector<T>();
            copy.Capacity = Count;
            foreach (T item in this)
            {
                copy.Add((T)item.Clone());
            }
            return copy;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;

namespace LANRAREL.IO
{
    /// <summary>
    /// A network message. On the wire it is framed as a compact type id, a compact payload size,
    /// then the payload its marshal writes, which may be at most MaxSize bytes.
    /// </summary>
    public abstract class Protocol : LANRAREL.Marshal.IMarshal
    {
        private static readonly Lazy<Dictionary<int, ConstructorInfo>> registry = new Lazy<Dictionary<int, ConstructorInfo>>(BuildRegistry);

        private readonly int type;
        private readonly int maxSize;

        protected Protocol(int type, int maxSize, int priority)
        {
            this.type = type;
            this.maxSize = maxSize;
        }

        public int Type
        {
            get { return type; }
        }

        public int MaxSize
        {
            get { return maxSize; }
        }

        public abstract object Clone();

        public abstract LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os);

        public abstract LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os);

        /// <summary>
        /// Frames p as its type, its payload size and its payload.
        /// </summary>
        public static byte[] Encode(Protocol p)
        {
            byte[] payload = p.marshal(new LANRAREL.Common.OctetsStream()).ToArray();
            if (payload.Length > p.MaxSize)
            {
                throw new ProtocolException(p.GetType().Name + " payload of " + payload.Length + " bytes is over its limit of " + p.MaxSize + ".");
            }
            LANRAREL.Common.OctetsStream os = new LANRAREL.Common.OctetsStream();
            os.marshal_compact_uint32((uint)p.Type);
            os.marshal(new LANRAREL.Common.Octets(payload));
            return os.ToArray();
        }

        /// <summary>
        /// A fresh protocol of the given type id, or null if no protocol class has it.
        /// </summary>
        public static Protocol Create(int type)
        {
            ConstructorInfo ctor;
            if (!registry.Value.TryGetValue(type, out ctor))
            {
                return null;
            }
            return (Protocol)ctor.Invoke(null);
        }

        /// <summary>
        /// Maps the type id of every non-abstract protocol class of this assembly that has a public
        /// parameterless constructor to that constructor.
        /// </summary>
        private static Dictionary<int, ConstructorInfo> BuildRegistry()
        {
            Dictionary<int, ConstructorInfo> result = new Dictionary<int, ConstructorInfo>();
            foreach (System.Type t in typeof(Protocol).Assembly.GetTypes())
            {
                if (t.IsAbstract || t.ContainsGenericParameters || !typeof(Protocol).IsAssignableFrom(t))
                {
                    continue;
                }
                ConstructorInfo ctor = t.GetConstructor(System.Type.EmptyTypes);
                if (ctor == null)
                {
                    continue;
                }
                int id = ((Protocol)ctor.Invoke(null)).Type;
                ConstructorInfo other;
                if (result.TryGetValue(id, out other))
                {
                    throw new ProtocolException("Protocol type " + id + " is used by both " + other.DeclaringType.FullName + " and " + t.FullName + ".");
                }
                result.Add(id, ctor);
            }
            return result;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// Marks a static field that ConfigSerializer loads, from the file named after the field. A
    /// table is keyed by the column named by key (id if none); with map set, its rows are also put
    /// into the field of Config that holds the base type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ODataAttribute : Attribute
    {
        public string key = "id";
        public Type map;
    }

    /// <summary>
    /// The field is not in the XML form of the data; only the binary form holds it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NonXMLAttribute : Attribute
    {
    }

    /// <summary>
    /// The table does not change fight results, so it stays out of the game-logic checksum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NonGameLogicAttribute : Attribute
    {
    }

    public enum DravonixDataFormat
    {
        DATA_FORMAT_XML,
        DATA_FORMAT_BINARY,
    }

    /// <summary>
    /// The same values as LogMan.Tag, for the log level setting.
    /// </summary>
    public enum LogLevel
    {
        Verbose,
        Log,
        Warning,
        Error,
        None,
    }

    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
        {
        }
    }

    public class SerializableList<T> : List<T>
    {
    }

    public class SerializableHash<T> : HashSet<T>
    {
    }

    /// <summary>
    /// One value per pair of types, found without a lookup: Config.Get&lt;T&gt; finds its table as
    /// StaticTypeDictionary&lt;Config, Dictionary&lt;int, T&gt;&gt;.value.
    /// </summary>
    public static class StaticTypeDictionary<TOwner, TValue>
    {
        public static TValue value;
    }

    public static class TypeUtil
    {
        internal static Type DictionaryBase(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    return t;
                }
            }
            return null;
        }

        public static bool IsSubclassOfDictionary(Type type)
        {
            return DictionaryBase(type) != null;
        }

        public static Type GetDictionaryValueType(Type type)
        {
            return DictionaryBase(type).GetGenericArguments()[1];
        }
    }
}

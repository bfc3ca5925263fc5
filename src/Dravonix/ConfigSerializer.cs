using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Dravonix
{
    /// <summary>
    /// Loads the [OData] static fields of a settings class, each from the file named after the
    /// field in the first folder that has it. In XML a table is an element of rows, a row's fields
    /// are its attributes (a list as comma-separated values, an enum by name) or its child
    /// elements, and a row of an abstract type names its class in a class attribute; a dictionary
    /// with scalar or dictionary values is a list of entry elements with a key attribute. In
    /// binary a field is its .bytes file, written by the generated serializer of its type; a
    /// field whose type has no serializer, or whose .bytes file is missing, is read from its XML
    /// file.
    /// </summary>
    public static class ConfigSerializer
    {
        public static void ReadStaticFields(Type type, string[] folders, DravonixDataFormat format, bool fillMaps)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                ODataAttribute odata = (ODataAttribute)Attribute.GetCustomAttribute(field, typeof(ODataAttribute));
                if (odata == null)
                {
                    continue;
                }
                if (format == DravonixDataFormat.DATA_FORMAT_BINARY)
                {
                    MethodInfo read = FindSerializer(field.FieldType, "Read");
                    string bytes = read == null ? null : Find(folders, field.Name + ".bytes");
                    if (bytes != null)
                    {
                        using (BinaryReader reader = new BinaryReader(File.OpenRead(bytes)))
                        {
                            field.SetValue(null, read.Invoke(null, new object[] { reader }));
                        }
                        continue;
                    }
                }
                if (Attribute.IsDefined(field, typeof(NonXMLAttribute)))
                {
                    continue;
                }
                string xml = Find(folders, field.Name + ".xml");
                if (xml == null)
                {
                    LogMan.Verbose("ConfigSerializer: no file for {0}.{1}, it keeps its default", type.Name, field.Name);
                    continue;
                }
                try
                {
                    field.SetValue(null, ReadXml(XDocument.Load(xml).Root, field.FieldType, odata.key));
                }
                catch (Exception e)
                {
                    throw new InvalidDataException(string.Format("{0}: {1}", xml, e.Message), e);
                }
            }
            if (fillMaps)
            {
                FillBaseMaps(type);
                if (type == typeof(Config))
                {
                    Generated.ConfigMapInit.InitTypeMap();
                }
            }
        }

        /// <summary>
        /// The Read or Write method of the generated serializer for the type, or null.
        /// </summary>
        public static MethodInfo FindSerializer(Type type, string method)
        {
            string name = TypeUtil.IsSubclassOfDictionary(type)
                ? "Dictionary_Int32_" + TypeUtil.GetDictionaryValueType(type).Name
                : type.Name;
            Type serializer = typeof(ConfigSerializer).Assembly.GetType("Dravonix.Generated." + name + "Serializer");
            return serializer == null ? null : serializer.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
        }

        private static string Find(string[] folders, string file)
        {
            return folders.Select(f => Path.Combine(f, file)).FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Puts the rows of each table tagged with a map type into the table of that base type.
        /// </summary>
        private static void FillBaseMaps(Type type)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            var mapped = fields.Select(f => new { field = f, odata = (ODataAttribute)Attribute.GetCustomAttribute(f, typeof(ODataAttribute)) })
                .Where(o => o.odata != null && o.odata.map != null).ToList();
            foreach (Type mapType in mapped.Select(o => o.odata.map).Distinct())
            {
                FieldInfo target = fields.First(f => TypeUtil.IsSubclassOfDictionary(f.FieldType) && TypeUtil.GetDictionaryValueType(f.FieldType) == mapType);
                IDictionary map = (IDictionary)target.GetValue(null);
                map.Clear();
                foreach (var o in mapped.Where(o => o.odata.map == mapType))
                {
                    IDictionary table = (IDictionary)o.field.GetValue(null);
                    if (table == null)
                    {
                        continue;
                    }
                    foreach (DictionaryEntry entry in table)
                    {
                        if (map.Contains(entry.Key))
                        {
                            LogMan.Error("ConfigSerializer: id {0} of {1} is in {2} already", entry.Key, o.field.Name, target.Name);
                            continue;
                        }
                        map.Add(entry.Key, entry.Value);
                    }
                }
            }
        }

        private static bool IsScalar(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string);
        }

        private static object ReadXml(XElement e, Type t, string key)
        {
            if (TypeUtil.IsSubclassOfDictionary(t))
            {
                Type[] kv = TypeUtil.DictionaryBase(t).GetGenericArguments();
                IDictionary dict = kv[0] == typeof(int)
                    ? (IDictionary)Activator.CreateInstance(t, Int32EqualityComparer.Instance)
                    : (IDictionary)Activator.CreateInstance(t);
                foreach (XElement child in e.Elements())
                {
                    if (IsScalar(kv[1]) || TypeUtil.IsSubclassOfDictionary(kv[1]))
                    {
                        object value = IsScalar(kv[1]) ? Parse((string)child.Attribute("value"), kv[1]) : ReadXml(child, kv[1], key);
                        dict.Add(Parse((string)child.Attribute("key"), kv[0]), value);
                    }
                    else
                    {
                        object row = ReadXml(child, kv[1], key);
                        dict.Add(Convert.ToInt32(kv[1].GetField(key).GetValue(row)), row);
                    }
                }
                return dict;
            }
            Type item = ItemType(t);
            if (item != null)
            {
                return MakeList(t, item, e.Elements().Select(c => ReadXml(c, item, "id")));
            }
            if (IsScalar(t))
            {
                return Parse(e.Value, t);
            }
            // A row of an abstract type names its own class.
            XAttribute kind = e.Attribute("class");
            object obj = Activator.CreateInstance(kind != null ? t.Assembly.GetType(t.Namespace + "." + kind.Value, true) : t);
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                XAttribute attr = e.Attribute(f.Name);
                XElement child = e.Element(f.Name);
                if (attr != null)
                {
                    f.SetValue(obj, Parse(attr.Value, f.FieldType));
                }
                else if (child != null)
                {
                    f.SetValue(obj, ReadXml(child, f.FieldType, "id"));
                }
            }
            return obj;
        }

        /// <summary>
        /// The element type of an array or list type, else null.
        /// </summary>
        private static Type ItemType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetElementType();
            }
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                {
                    return b.GetGenericArguments()[0];
                }
            }
            return null;
        }

        private static object MakeList(Type t, Type item, System.Collections.Generic.IEnumerable<object> values)
        {
            object[] all = values.ToArray();
            if (t.IsArray)
            {
                Array array = Array.CreateInstance(item, all.Length);
                for (int i = 0; i < all.Length; i++)
                {
                    array.SetValue(all[i], i);
                }
                return array;
            }
            IList list = (IList)Activator.CreateInstance(t);
            foreach (object o in all)
            {
                list.Add(o);
            }
            return list;
        }

        private static object Parse(string s, Type t)
        {
            Type item = ItemType(t);
            if (item != null)
            {
                return MakeList(t, item, s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => Parse(v.Trim(), item)));
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, s.Replace('|', ','));
            }
            return t == typeof(string) ? s : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }
}

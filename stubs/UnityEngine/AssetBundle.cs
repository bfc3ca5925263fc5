// Stand-in for the engine's asset bundles: a bundle of the stand-in is the tree of its main
// object's names in XML (object elements with a name), without art.
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class AssetBundle
    {
        /// <summary>
        /// A new object tree made from the bundle's bytes.
        /// </summary>
        public static GameObject LoadMainObject(byte[] bundle)
        {
            return Make(XDocument.Load(new MemoryStream(bundle)).Root);
        }

        private static GameObject Make(XElement element)
        {
            var go = new GameObject((string)element.Attribute("name"));
            foreach (XElement child in element.Elements("object"))
            {
                Make(child).transform.SetParent(go.transform);
            }
            return go;
        }
    }
}

// Stand-in for the engine's asset bundles: a bundle of the stand-in is the tree of its main
// object's names in XML (object elements with a name), without art.
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private GameObject holder;

        /// <summary>
        /// The bundle's main object, which Instantiate copies. As an asset it is not in the
        /// scene: here it sits under an inactive object.
        /// </summary>
        public Object mainAsset { get; private set; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var bundle = new AssetBundle { holder = new GameObject("AssetBundle") };
            bundle.holder.SetActive(false);
            GameObject main = Make(XDocument.Load(new MemoryStream(binary)).Root);
            main.transform.SetParent(bundle.holder.transform);
            bundle.mainAsset = main;
            return bundle;
        }

        /// <summary>
        /// Frees the bundle, so that it can be loaded again. Here nothing but the bundle holds
        /// its main asset, which goes with it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            Destroy(holder);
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

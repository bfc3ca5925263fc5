using System.Collections;
using System.IO;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The show of a card that the role got: its name over the screens for a moment.
    /// </summary>
    public class SceneCardAcquire : UIScene
    {
        private const float ShowTime = 0.5f;
        private UILabel text;

        protected override void Build()
        {
            text = UiWidgets.Label(root, "Text", "");
            root.SetActive(false);
        }

        /// <summary>
        /// A card thrown for soul stones is not got, so it is not shown.
        /// </summary>
        public IEnumerator CardAcquiredAnim(DataCard card)
        {
            if (card.CardAddResult != null && card.CardAddResult.type == CardAddResult.AddTye.THROWED_BY_HIGHER_CARD)
            {
                yield break;
            }
            yield return LoadScene();
            text.text = Locale.L("lottery.acquired", Locale.L(card.Conf.name));
            root.SetActive(true);
            yield return new WaitForSeconds(ShowTime);
            root.SetActive(false);
        }
    }

    /// <summary>
    /// What a tip says about an icon: a card or an item.
    /// </summary>
    public class UIIconTip
    {
        public readonly string text;

        private UIIconTip(string text)
        {
            this.text = text;
        }

        public static UIIconTip ItemIconTip(DataItem item)
        {
            return new UIIconTip(Locale.L("tip.item", Locale.L(item.Conf.name), item.count, item.Conf.sell_money));
        }

        public static UIIconTip CardIconTip(DataCard card)
        {
            return new UIIconTip(Locale.L("tip.card", Locale.L(card.Conf.name), card.lv, card.Atk, card.Hp, card.Heal));
        }
    }

    /// <summary>
    /// The one tip over the screens, IconTip.
    /// </summary>
    public class UITipMan : Bean<UITipMan>
    {
        private GameObject tip;

        /// <summary>
        /// Shows the tip in place of the one before; null takes the tip away.
        /// </summary>
        public void ShowIconTip(UIIconTip iconTip)
        {
            if (tip != null)
            {
                Object.Destroy(tip);
                tip = null;
            }
            if (iconTip != null)
            {
                tip = new GameObject("IconTip");
                UiWidgets.Label(tip, "Text", iconTip.text);
            }
        }
    }

    public static class AnimationController
    {
        public static class Transform
        {
            /// <summary>
            /// After the delay the object's local position flies from `from` to `to` along the
            /// curve through `via` (a point on the way makes the line) in duration seconds; then
            /// it stays there for hold seconds.
            /// </summary>
            public static IEnumerator LineFly(GameObject go, Vector3 from, float delay, Vector3 via, Vector3 to, float duration, float hold)
            {
                if (delay > 0)
                {
                    yield return new WaitForSeconds(delay);
                }
                go.transform.localPosition = from;
                BeizerPathTweener.Begin(go, duration, from, via, to);
                yield return new WaitForSeconds(duration);
                go.transform.localPosition = to;
                if (hold > 0)
                {
                    yield return new WaitForSeconds(hold);
                }
            }
        }
    }

    /// <summary>
    /// Where a bundle is: the shipped data's bundle folder.
    /// </summary>
    public static class BundlePath
    {
        public static string GetByName(string name)
        {
            return Path.Combine(Application.streamingAssetsPath, "bundle", name + ".xml");
        }
    }

    /// <summary>
    /// Makes the objects of loaded bundles.
    /// </summary>
    public class BundleLoader : Bean<BundleLoader>
    {
        /// <summary>
        /// A new copy of the loaded bundle's main object, or null if the bundle is not loaded.
        /// </summary>
        public T CloneLoaded<T>(string file) where T : class
        {
            byte[] bytes = Bean<ResourceMan>.Instance.GetLoaded(file);
            if (bytes == null)
            {
                return null;
            }
            AssetBundle bundle = AssetBundle.LoadFromMemory(bytes);
            Object go = Object.Instantiate(bundle.mainAsset);
            bundle.Unload(false);
            return go as T;
        }
    }

    public static class BundleExtensions
    {
        /// <summary>
        /// The component of the object or of an object below it; null for a null object.
        /// </summary>
        public static T GetComponentInChildrenEx<T>(this GameObject go) where T : class
        {
            return go != null ? go.GetComponentInChildren<T>() : null;
        }
    }
}

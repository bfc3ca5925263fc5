using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// The texts shown to the player, by key; LocaleReader fills them.
    /// </summary>
    public static class Locale
    {
        internal static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>
        /// The text for the key with the arguments put in; a key without a text shows as itself.
        /// </summary>
        public static string L(string key, params object[] args)
        {
            string text;
            if (key == null || !texts.TryGetValue(key, out text))
            {
                return key;
            }
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}

using System.Collections.Generic;

namespace ObroTor
{
    /// <summary>
    /// The game's texts by key. No text table comes with the build, so a key with no text reads
    /// as the key itself.
    /// </summary>
    public static class TextManager
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}

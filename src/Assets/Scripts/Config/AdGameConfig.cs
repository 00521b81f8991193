/*
 * Holds one advertisement entry (image name, event link and timeout) and supplies a fixed list of
 * such entries built in code.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    public class AdGameConfig
    {
        public AdGameConfig(string imgName, string eventUrl, int timeOut)
        {
            ImgName = imgName;
            EventUrl = eventUrl;
            TimeOut = timeOut;
        }

        public string ImgName { get; set; }
        public string EventUrl { get; set; }
        public int TimeOut { get; set; }

        /// <summary>
        /// Builds a fresh list on each call, so a caller that changes it does not affect other
        /// callers; the list holds one hard-coded entry.
        /// </summary>
        public static List<AdGameConfig> GetAdConfigs()
        {
            var result = new List<AdGameConfig>();

            result.Add(new AdGameConfig("event23zdo", "https://ads.example/event", 5));

            return result;
        }
    }
}

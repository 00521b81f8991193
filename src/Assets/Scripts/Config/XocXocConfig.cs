using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The Xoc Xoc tables, keyed by bet level, for the normal and the VIP money.
    /// </summary>
    public class XocXocConfig
    {
        public static Dictionary<long, List<XocXocConfig>> GetNormalConfig()
        {
            return new Dictionary<long, List<XocXocConfig>>();
        }

        public static Dictionary<long, List<XocXocConfig>> GetVipConfig()
        {
            return new Dictionary<long, List<XocXocConfig>>();
        }
    }
}

using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The prizes of the lucky wheel (VQMM), keyed by the wheel's result, for a coin, a free and a prize spin.
    /// </summary>
    public class VQMMConfig
    {
        public static Dictionary<int, VQMMConfig> GetResultCoin()
        {
            return new Dictionary<int, VQMMConfig>();
        }

        public static Dictionary<int, VQMMConfig> GetResultFree()
        {
            return new Dictionary<int, VQMMConfig>();
        }

        public static Dictionary<int, VQMMConfig> GetResultPrize()
        {
            return new Dictionary<int, VQMMConfig>();
        }
    }
}

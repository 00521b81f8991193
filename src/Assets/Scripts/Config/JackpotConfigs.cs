/*
 * Gathers the lobby's banner, ad and promotion settings in one object. GetConfig builds a fresh
 * one on each call, with an empty banner map, the ad list from AdGameConfig and a default
 * PromotionGameConfig.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The lobby's banner, ad and promotion settings.
    /// </summary>
    public class JackpotConfigs
    {
        public Dictionary<EBannerType, BannerConfig> BannerConfigs;
        public List<AdGameConfig> AdGameConfigs;
        public PromotionGameConfig PromotionGameConfig;

        public static JackpotConfigs GetConfig()
        {
            return new JackpotConfigs
            {
                BannerConfigs = new Dictionary<EBannerType, BannerConfig>(),
                AdGameConfigs = AdGameConfig.GetAdConfigs(),
                PromotionGameConfig = new PromotionGameConfig()
            };
        }
    }
}

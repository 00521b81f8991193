/*
 * Holds two string fields, contend and link; GetDefault returns an instance with both set to empty
 * strings instead of null.
 */
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class NapConfig
    {
        public string contend;
        public string link;

        public NapConfig()
        {

        }

        public static NapConfig GetDefault()
        {
            NapConfig napConfig = new NapConfig();
            napConfig.contend = string.Empty;
            napConfig.link = string.Empty;
            return napConfig;
        }

    }
}

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The lobby's banner, ad and promotion settings.
    /// </summary>
    public class JackpotConfigs
    {
        public static JackpotConfigs GetConfig()
        {
            return new JackpotConfigs();
        }
    }
}

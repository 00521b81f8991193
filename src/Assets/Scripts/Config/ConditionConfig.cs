namespace Assets.Scripts.Config
{
    public class ConditionConfig
    {
        public long NormelorBalance;
        public long VipPoint;
        /// <summary>
        /// By default entry needs no Normelor balance and one VIP point.
        /// </summary>
        public static ConditionConfig GetDefault()
        {
            var conditionConfig = new ConditionConfig();
            conditionConfig.NormelorBalance = 0;
            conditionConfig.VipPoint = 1;
            return conditionConfig;
        }
    }
}

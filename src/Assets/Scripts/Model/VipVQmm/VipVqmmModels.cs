namespace Assets.Scripts.Model.VipVQmm
{
    /// <summary>The VIP lucky wheel's answers of Connector.Slots; no built file reads their fields yet.</summary>
    public class VipVqmmGetTurnModel
    {
    }

    public class VipVqmmResultModel
    {
    }

    public class VipVqmmHistoryModel
    {
    }

    public class VipVqmmRankModel
    {
    }
}

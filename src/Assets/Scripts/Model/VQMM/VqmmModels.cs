namespace Assets.Scripts.Model.VQMM
{
    /// <summary>The lucky wheel's answers of Connector.Slots; no built file reads their fields yet.</summary>
    public class GetLuckySpinModel
    {
    }

    public class LuckyspinHistoryData
    {
    }
}

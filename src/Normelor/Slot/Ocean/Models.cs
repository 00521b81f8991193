namespace Normelor.Slot.Ocean
{
    /// <summary>
    /// Ocean's models: the same as VQR's (same rooms, lines and server), under Ocean's names.
    /// </summary>
    public class GamePlayer : VuongQuocNormelor.GamePlayer
    {
    }

    public class SlotAccountInfo : VuongQuocNormelor.SlotAccountInfo
    {
    }

    public class BonusGameData : VuongQuocNormelor.BonusGameData
    {
    }

    public class MessageModel : VuongQuocNormelor.MessageModel
    {
    }

    public class ClientConditionConfig : VuongQuocNormelor.ClientConditionConfig
    {
    }

    public class HistoryModel : VuongQuocNormelor.HistoryModel
    {
    }

    public class StatisticModel : VuongQuocNormelor.StatisticModel
    {
    }
}

namespace Assets.Scripts.Model.LuckyWild
{
    public class LWHistoryModel
    {
    }
}

namespace Assets.Scripts.Model.LuckyWild
{
    public class LWRankModel
    {
    }
}

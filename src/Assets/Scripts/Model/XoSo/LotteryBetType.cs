namespace Assets.Scripts.Model.XoSo
{
    /// <summary>
    /// A lottery bet type of an area (LotteryBetTypeUrl). No caller reads its fields yet.
    /// </summary>
    public class LotteryBetType
    {
    }
}

namespace Assets.Scripts.Model.XoSo
{
    /// <summary>
    /// A lottery bet of the player (LotteryBetOfAccountUrl). No caller reads its fields yet.
    /// </summary>
    public class LotteryBetOfAccount
    {
    }
}

namespace Assets.Scripts.Model.CardGameJackpot
{
    /// <summary>
    /// One jackpot paid (JackpotHistoryUrl). No caller reads its fields yet.
    /// </summary>
    public class JackpotHistory
    {
    }
}

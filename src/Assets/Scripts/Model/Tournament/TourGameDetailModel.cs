namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One entry of a finished session's ranking, with the prize it won.
    /// </summary>
    public class TourGameDetailModel
    {
        public int Position { get; set; }
        public string Nickname { get; set; }
        public int Retry { get; set; }
        public long Score { get; set; }
        public long PrizeValue { get; set; }
    }
}

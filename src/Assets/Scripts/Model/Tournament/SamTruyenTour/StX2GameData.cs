namespace Assets.Scripts.Model.Tournament.SamTruyenTour
{
    /// <summary>
    /// The double-up (X2) state of a Sấm Truyền spin: the stake it started from, the step reached,
    /// the current prize and the next stake.
    /// </summary>
    public class StX2GameData
    {
        public long StartBetValue { get; set; }
        public long PrizeValue { get; set; }
        public int CurrentStep { get; set; }
        public long NextBetValue { get; set; }
        public bool IsStop { get; set; }
    }
}

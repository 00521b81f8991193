using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One page of the tournament jackpots paid; Total is the full count.
    /// </summary>
    public class TourJackpotHistory
    {
        public int Total { get; set; }
        public List<JackpotHistoryTour> Results { get; set; }
    }
}

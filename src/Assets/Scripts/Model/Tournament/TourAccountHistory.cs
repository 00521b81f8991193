using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One page of the player's tournament history; Total is the full count.
    /// </summary>
    public class TourAccountHistory
    {
        public int Total { get; set; }
        public List<AccountHistory> Results { get; set; }
    }
}

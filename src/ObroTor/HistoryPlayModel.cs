using System;

namespace ObroTor
{
    /// <summary>
    /// One row of the player's game history.
    /// </summary>
    public class HistoryPlayModel
    {
        public string Action_time { get; set; }
        public string Room_id { get; set; }
        public string Amount { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// One cash-in or cash-out of the player.
    /// </summary>
    public class HistoryTransaction
    {
        public DateTime CreatedTime { get; set; }
        public long Amount { get; set; }
        public long Balance { get; set; }
        public string Description { get; set; }
    }
}

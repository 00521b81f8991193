/*
 * Each row names the winner, the tournament game and mode, a room typed as ETourType rather than a
 * number, the prize and when it was paid.
 */
using System;
using Assets.Scripts.Manager.Tournament;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One jackpot paid in a slot tournament.
    /// </summary>
    public class JackpotHistoryTour
    {
        public string Nickname { get; set; }
        public ETourGame GameId { get; set; }
        public ETourMode Mode { get; set; }
        public ETourType RoomId { get; set; }
        public long PrizeValue { get; set; }
        public DateTime CreatedTime { get; set; }
    }
}

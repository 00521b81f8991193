/*
 * A history row pairs the session, game, mode and room with the player's retry count, position
 * among Players, prize, remaining time and join time, plus room and player statuses typed by the
 * tournament manager's enums.
 */
using System;
using Assets.Scripts.Manager.Tournament;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One tournament session the player joined, as listed in the lobby's history.
    /// </summary>
    public class AccountHistory
    {
        public long GameSessionId { get; set; }
        public ETourGame GameId { get; set; }
        public ETourMode Mode { get; set; }
        public long RoomId { get; set; }
        public int Retry { get; set; }
        public int Position { get; set; }
        public int Players { get; set; }
        public long PrizeValue { get; set; }
        public long RemainTime { get; set; }
        public DateTime JoinTime { get; set; }
        public RoomStatus Status { get; set; }
        public PlayerStatus PlayerStatus { get; set; }
    }
}

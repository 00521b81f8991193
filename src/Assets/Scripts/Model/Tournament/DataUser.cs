/*
 * Holds one player's tournament standing: account and display data, total score, position, spin
 * count, win type, join time, finish flag and retry count. SessionData.TopPlayers holds a list of
 * these.
 */
using System;

namespace Assets.Scripts.Model.Tournament
{
    public class DataUser
    {
        public long AccountId { get; set; }
        public string Nickname { get; set; }
        public int AvatarId { get; set; }
        public long TotalScore { get; set; }
        public int Position { get; set; }
        public int SpintCount { get; set; }
        public int WinType { get; set; }
        public DateTime JoinTime { get; set; }
        public bool IsFinish { get; set; }
        public int Retry { get; set; }
    }
}

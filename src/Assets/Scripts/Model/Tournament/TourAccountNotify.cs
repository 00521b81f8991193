using System;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// A prize notice of a finished tournament: who won, which place, in which game and room.
    /// </summary>
    public class TourAccountNotify
    {
        public string NickName { get; set; }
        public int GameId { get; set; }
        public long RoomId { get; set; }
        public int Position { get; set; }
        public long PrizeValue { get; set; }
        public DateTime CreatedTime { get; set; }
    }
}

using Assets.Scripts.Manager.Tournament;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// The player's free tickets for one tournament room.
    /// </summary>
    public class TourFreeTicketModel
    {
        public ETourType RoomId { get; set; }
        public int Balance { get; set; }
    }
}

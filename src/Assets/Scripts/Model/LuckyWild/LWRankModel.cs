/*
 * Holds one Lucky Wild ranking row: a date text, a nickname, a room, a prize and a wild
 * multiplier.
 */
namespace Assets.Scripts.Model.LuckyWild
{
    public class LWRankModel
    {
        public string DateFormat;
        public string Nickname;
        public int RoomID;
        public long PrizeValue;
        public int WildMultiplier;
    }
}

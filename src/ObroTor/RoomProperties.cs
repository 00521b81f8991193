/*
 * Data for one room: ids and money as numbers and as strings, room type, player count and join
 * flag. The constructor sets the identity, money and type fields.
 */
namespace ObroTor
{
    public class RoomProperties
    {
        public long roomId;
        public string string_roomId;
        public string string_money;
        public long money { get; set; }
        /// <summary>
        /// nameId is set only by the constructor.
        /// </summary>
        public string nameId { get; private set; }
        public string string_gameTypeName;
        public float deathFishRatio;
        public long sessionID;
        public ROOM_TYPE typeRoom;
        public int numberPlayerInRoom;
        /// <summary>
        /// New rooms default to joinable, with multiBaseMoney 1. deathFishRatio, sessionID and
        /// numberPlayerInRoom stay zero until assigned.
        /// </summary>
        public bool isCanJoin = true;
        public int multiBaseMoney = 1;

        public RoomProperties(string nameId, long roomId, long money, string string_roomId, string string_money, ROOM_TYPE typeRoom)
        {
            this.nameId = nameId;
            this.roomId = roomId;
            this.money = money;
            this.string_roomId = string_roomId;
            this.string_money = string_money;
            this.typeRoom = typeRoom;
        }
    }
}

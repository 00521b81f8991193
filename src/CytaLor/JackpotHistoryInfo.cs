/*
 * Each of the three constructors fills only the fields of one kind of row, and the rest keep their
 * defaults (0 or null). The read-only properties return the stored fields directly. NormalRoomType
 * is a plain field that only the third constructor sets.
 */
namespace CytaLor
{
    /// <summary>
    /// One row of the rank popup: a normal-room jackpot, a battle rank, or a jackpot taken (the three
    /// web lists the popup reads).
    /// </summary>
    public class JackpotHistoryInfo
    {
        public int id;
        public int roomId;
        public string nickName;
        public long jackpotValue;
        public string createTime;
        public int type;
        public long winCount;
        public long totalGameSession;
        public long profit;

        public string NickName { get { return nickName; } }
        public string TakeJackpotTime { get { return createTime; } }
        public long NormalRoomType;
        public long JackpotPrize { get { return jackpotValue; } }
        public int RewardType { get { return type; } }

        /// <summary>
        /// Jackpot-history row: room, name, prize, time and reward type. The trailing string and
        /// int arguments tell this overload apart from the battle-rank one.
        /// </summary>
        public JackpotHistoryInfo(int roomId, string nickName, long jackpotValue, string createTime, int type)
        {
            this.roomId = roomId;
            this.nickName = nickName;
            this.jackpotValue = jackpotValue;
            this.createTime = createTime;
            this.type = type;
        }

        /// <summary>
        /// Battle-rank row: all its figures are longs, which selects this overload. jackpotValue,
        /// createTime and type stay unset.
        /// </summary>
        public JackpotHistoryInfo(int id, string nickName, long winCount, long totalGameSession, long profit)
        {
            this.id = id;
            this.nickName = nickName;
            this.winCount = winCount;
            this.totalGameSession = totalGameSession;
            this.profit = profit;
        }

        /// <summary>
        /// Jackpot-taken row: the timeTaked argument is stored in NormalRoomType, and roomId stays
        /// 0.
        /// </summary>
        public JackpotHistoryInfo(int id, string nickName, string createTime, long timeTaked, long jackpotValue, int type)
        {
            this.id = id;
            this.nickName = nickName;
            this.createTime = createTime;
            NormalRoomType = timeTaked;
            this.jackpotValue = jackpotValue;
            this.type = type;
        }
    }
}

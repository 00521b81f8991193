using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The rooms of each card game, keyed by game id, for the VIP and the normal money.
    /// </summary>
    public class RoomConfig
    {
        public static Dictionary<int, List<RoomConfig>> GetListGameRoomVip()
        {
            return new Dictionary<int, List<RoomConfig>>();
        }

        public static Dictionary<int, List<RoomConfig>> GetListGameRoomNormal()
        {
            return new Dictionary<int, List<RoomConfig>>();
        }
    }
}

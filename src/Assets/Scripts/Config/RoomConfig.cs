using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// The rooms of each card game, keyed by game id, for the VIP (Normelor) and the normal (Xu) money: a
    /// room is its bet, and a locked room cannot be chosen.
    /// </summary>
    public class RoomConfig
    {
        private static readonly GameManager.EGame[] CardGames =
        {
            GameManager.EGame.BaCay, GameManager.EGame.BaiCao, GameManager.EGame.Poker, GameManager.EGame.XiTo,
            GameManager.EGame.Lieng, GameManager.EGame.MauBinh, GameManager.EGame.TLMN, GameManager.EGame.TLMNSolo,
            GameManager.EGame.SamLoc, GameManager.EGame.SamLocSolo, GameManager.EGame.Tala, GameManager.EGame.TalaSolo
        };

        public RoomConfig(int value, bool isLock)
        {
            Value = value;
            IsLock = isLock;
        }

        public int Value { get; set; }
        public bool IsLock { get; set; }

        public static Dictionary<int, List<RoomConfig>> GetListGameRoomVip()
        {
            return Rooms(100, 1000, 10000, 50000);
        }

        public static Dictionary<int, List<RoomConfig>> GetListGameRoomNormal()
        {
            return Rooms(100, 500, 1000, 5000);
        }

        private static Dictionary<int, List<RoomConfig>> Rooms(params int[] bets)
        {
            var result = new Dictionary<int, List<RoomConfig>>();
            foreach (var game in CardGames)
            {
                var rooms = new List<RoomConfig>();
                foreach (var bet in bets) rooms.Add(new RoomConfig(bet, false));
                result[(int)game] = rooms;
            }
            return result;
        }
    }
}

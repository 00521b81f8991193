using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class GameSession
    {
        public long SessionId { get; set; }                         // ID của bàn chơi
        public long CurrentGameLoopId { get; set; }                 // game loop hiện tại
        public string Name { get; set; }                            // Tên bàn chơi
        public bool IsFull { get; set; }                            // Đầy phòng
        public bool IsEnough { get; set; }                          // Đủ người chơi
        public bool IsPlaying { get; set; }                         // đang chơi 
        public long OwnerId { get; set; }                           // Id chủ phòng
        public GameRule Rule { get; set; }                          // luật chơi
        public MoneyType MoneyType { get; set; }                    // loại tiền
        public int MinBet { get; set; }                             //  Min bet
        public int MaxBet { get; set; }                             //  Max bet tự động tính toán
        /// <summary>
        /// Holds the occupied positions, not a seat for every slot, so its length need not equal
        /// the table size.
        /// </summary>
        public List<long> Positions { get; set; }                   // các vị trí có người
        /// <summary>
        /// Counts only the players in the current hand, which can be lower than the number of
        /// players seated.
        /// </summary>
        public int CountActivePlayer { get; set; }                  // Số người ĐANG chơi  -> có thể được sử dụng để update client
        /// <summary>
        /// Keyed by account id, so a player seated twice under one account cannot appear twice.
        /// </summary>
        public Dictionary<long, PlayerModel> Players { get; set; }  // danh sách người ngồi trong ban
        /// <summary>
        /// Counts the fake occupants as well, so it can be larger than Players.Count and should not
        /// be used to index Players.
        /// </summary>
        public int CountPlayers { get; set; }                       // số người ở trong bàn - đã cộng FAKE
        public TienLenGameLoop GameLoop { get; set; }               // game loop hiện tại
    }
}

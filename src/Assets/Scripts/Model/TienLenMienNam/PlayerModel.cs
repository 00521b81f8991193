using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class PlayerModel
    {
        public long AccountId { get; set; }
        public AccountModel Account { get; set; }
        /// <summary>
        /// Holds a string, while GameSession.SessionId is a long, so comparing the two needs a
        /// conversion.
        /// </summary>
        public string SessionId { get; set; }
        public PlayerStatus Status { get; set; }       // trạng thai hiện tại 
        /// <summary>
        /// Position is a seat number, while OrderInGame is the order within a hand, and the two can
        /// differ.
        /// </summary>
        public int Position { get; set; }               // vị trí - có thể bằng Index bản thân nó trong PLAYERS
        public bool RegisterLeaveRoom { get; set; }     // đăng ký rời bàn chơi
        public string RemoteIp { get; set; }            // IPV4 của người chơi
        public int OrderInGame { get; set; }            // Thư tự của người chơi trong ván -> trưng bày trên bộ bài
        public DateTime LastActiveTime { get; set; }        // thời điểm cuối cùng
        public ConnectionStatus ConnectionStatus { get; set; }  //trạng thái kết nối socket hiện tại
        /// <summary>
        /// This list is sorted with Card.CompareTo, which puts cards in number order and then suit
        /// order.
        /// </summary>
        public List<Card> HandCards { get; set; }           // danh sách bài tay
    }
}

using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class TienLenGameLoop
    {
        public bool TimerPaused { get; set; }
        /// <summary>
        /// Elapsed is in milliseconds, so 15000 means 15 seconds, and the server resets it whenever
        /// a player presses a button.
        /// </summary>
        public int Elapsed { get; set; }        // thời gian đếm ngược 1000 = 1s  - mỗi khi người chơi thao tác button sẽ được reset
        public SessionResult SessionResult { get; set; }            //  cấu trúc dữ liệu tổng hợp server gửi cho cliet khi ván chơi kết thúc
        public List<CurrTurnCard> CurrTurnCards { get; set; }       //  danh sách các quân bài của lượt hiện tại

        /// <summary>
        /// Stores a key and value pair as a class, because every turn entry maps one account id to
        /// the cards that account played.
        /// </summary>
        public class CurrTurnCard
        {
            public long Key { get; set; }   // account ID
            public CardPlayed Value { get; set; }
        }
        public class CardPlayed
        {
            /// <summary>
            /// Count is sent on its own, so it is not worked out from Cards.Count.
            /// </summary>
            public int Count { get; set; }
            public List<int> Cards { get; set; }
        }
    }
}

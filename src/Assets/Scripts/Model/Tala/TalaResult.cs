using System.Collections.Generic;

namespace Assets.Scripts.Model.Tala
{
    public class TalaResult //lớp này chứa thông tin người chơi trong bảng tổng sắp kết quả
    {
        public long AccountId { get; set; }
        public string Username { get; set; }
        public TalaResultFamily ResultFamily { get; set; }
        public long Money { get; set; }
        public int Score { get; set; }
        /// <summary>
        /// Records the order in which this player laid down cards, and it is used in ranking the
        /// results.
        /// </summary>
        public int OrderHaBai { get; set; }
    }

    public class TalaSessionResult //Kết quả cả ván
    {
        public List<TalaResult> PhomResultList { get; set; }
        public TalaResultFamily ResultFamily { get; set; } //Kiểu kết thúc

    }
}

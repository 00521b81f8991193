namespace Assets.Scripts.Model.Tournament.PokerTournament {
    /// <summary>
    /// Values 1 to 7 match the cash-game PokerActions; Blind and Ant are added after them.
    /// </summary>
    public enum PokerActions {

        /// <summary>
        /// Hủy hành động Check hoặc Fold
        /// </summary>
        Waiting = -1,

        /// <summary>
        /// Bỏ lượt(chuyển lượt cho người tiếp theo)
        /// </summary>
        Check = 1,

        /// <summary>
        /// Đặt cược
        /// </summary>
        Bet = 2,

        /// <summary>
        /// Theo lượt
        /// </summary>
        Call = 3,

        /// <summary>
        /// Tố
        /// </summary>
        Raise = 4,

        /// <summary>
        /// Bỏ đĩa
        /// </summary>
        Fold = 5,

        /// <summary>
        /// Cược hết tay
        /// </summary>
        AllIn = 6,

        /// <summary>
        /// Lật bài
        /// </summary>
        Flip = 7,

        /// <summary>
        /// Cược bắt buộc
        /// </summary>
        Blind = 8,

        /// <summary>
        /// Cược bắt buộc mọi người
        /// </summary>
        Ant = 9
    }
}

namespace Assets.Scripts.Model.Poker {
	public enum PokerActions {

		/// <summary>
		/// Waiting is -1 and 0 is unused, so a default value matches no action.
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
		Flip = 7
	}
}

namespace Assets.Scripts.Model.Poker {

	/// <summary>
	/// Danh sách các hành động tự động
	/// </summary>
	public enum PokerAuto {

		/// <summary>
		/// Không hành động
		/// </summary>
		None = 0,

		/// <summary>
		/// Bỏ lượt hoặc Bỏ đĩa
		/// </summary>
		CheckOrFold = 1,

		/// <summary>
		/// Gọi
		/// </summary>
		Call = 2,

		/// <summary>
		/// Gọi hoặc Bỏ đĩa
		/// </summary>
		Check = 3,

		/// <summary>
		/// Bỏ đĩa
		/// </summary>
		Fold = 4
	}
}

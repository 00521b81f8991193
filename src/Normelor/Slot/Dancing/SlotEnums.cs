namespace Normelor.Slot.Dancing
{
	/// <summary>
	/// Implicit values from None = 0 to BalanceLessOrEqualThan = 6.
	/// </summary>
	public enum ECondition
	{
		None = 0,
		OutOfMoney,
		SpinCount,
		BigWin,
		WinJackpot,
		BalanceGreaterOrEqualThan,
		BalanceLessOrEqualThan
	}
	
	/// <summary>
	/// Chế độ đánh
	/// </summary>
	public enum BetType
	{
		/// <summary>
		/// Star=1 là chế độ đánh bằng đồng ngọc
		/// </summary>
		STAR = 1,
		/// <summary>
		/// COIN=2 là chế độ đánh bằng đồng bạc
		/// </summary>
		COIN = 2
	}
	/// <summary>
	/// Loại tiền dùng trong trò chơi
	/// </summary>
	public enum GameMoneyType
	{
		/// <summary>
		/// Loại tiền là xu
		/// </summary>
		COIN = 0,
		/// <summary>
		/// Loại tiền là tổng số băng đây là loại dùng cho bắn cá
		/// </summary>
		TOTALSTAR = 1
	}
}

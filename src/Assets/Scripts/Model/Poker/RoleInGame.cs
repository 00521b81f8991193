namespace Assets.Scripts.Model.Poker {

	/// <summary>
	/// The default 0 is PLAYER, so only the dealer needs setting.
	/// </summary>
	public enum RoleInGame	//Vai trò trong ván chơi
	{
		PLAYER = 0,
		DEALER = 1
	}
}

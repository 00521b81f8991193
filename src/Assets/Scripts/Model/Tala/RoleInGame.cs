namespace Assets.Scripts.Model.Tala {

	/// <summary>
	/// The default 0 is PLAYER.
	/// </summary>
	public enum RoleInGame	//Vai trò trong ván chơi
    {
		PLAYER = 0,
		DEALER = 1
	}
}

namespace Assets.Scripts.Model.XocXoc {
    //Vai trò của player trong game
    public enum SediePlayerRole {
		/// <summary>
		/// NONE is -1, so the default 0 reads as NORMAL.
		/// </summary>
		NONE = -1,
		NORMAL = 0,
        OWNER = 1
    }
}

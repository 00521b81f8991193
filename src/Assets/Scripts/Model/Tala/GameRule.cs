namespace Assets.Scripts.Model.Tala {

	/// <summary>
	/// FULL is the plain table; Gui_Den adds laying off (gui) and the penalty (den).
	/// </summary>
	public enum GameRule {

		FULL = 0,
		Gui_Den = 1
	}
}

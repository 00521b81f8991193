namespace Assets.Scripts.Model.Tala {

	/// <summary>
	/// This enum has a single member, so every rule value is FULL.
	/// </summary>
	public enum GameRule {

		FULL = 0
	}
}

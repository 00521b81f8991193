namespace Assets.Scripts.Model.XocXoc {
    //Các giai đoạn trong Game
    public enum SediePhrases {
		/// <summary>
		/// None is -1, so the default 0 reads as Waiting.
		/// </summary>
		None = -1,
		Waiting = 0,
		RegisterBanker = 1,
        Shaking = 2,
        Betting = 3,
		RemoveBetting = 4,
		ReBetting = 5, 
		OpenPlate = 6,
		ShowResult = 7
    }
}

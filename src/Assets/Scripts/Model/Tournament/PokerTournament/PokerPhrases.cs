namespace Assets.Scripts.Model.Tournament.PokerTournament {
    /// <summary>
    /// Waiting is 0 here, not 1 as in the cash-game phases; None is 9, and 8 is unused.
    /// </summary>
    public enum PokerPhrases {

        /// <summary>
        /// Các giai đoạn trong Game
        /// </summary>
        Waiting = 0,
        Dealer = 1,
        PreFlop = 2,
        Flop = 3,
        Turn = 4,
        River = 5,
        Showdown = 6,
        AfterShowdow = 7,
        None = 9
        

    }
}

namespace Assets.Scripts.Model.Tournament.PokerTournament {

    //Vai trò trong ván chơi
    public enum PlayerType {

        /// <summary>
        /// Normal is 0, so a player with no blind or dealer role stays at the default.
        /// </summary>
        Normal = 0,
        Dealer = 1,
        SmallBlind = 2,
        BigBlind = 3
    }
}

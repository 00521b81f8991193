namespace Assets.Scripts.Model.Tournament.PokerTournament {

    //Trạng thái tham gia của người chơi
    public enum PlayerStatus {

        /// <summary>
        /// Registered is 0, so the default value reads as registered.
        /// </summary>
        Registered = 0, //Đăng ký tham gia
        Waiting = 1, //Chờ tham gia ván chơi tiếp theo
        Playing = 2, //Người chơi(tham gia ván chơi)
        OutGame = 3, //Out game
        RegisterLeave = 4 //Đang đăng ký rời giải
    }
}

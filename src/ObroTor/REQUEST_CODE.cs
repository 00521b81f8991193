namespace ObroTor {
    /// <summary>
    /// REQUEST_TAG and REQUEST_CODE are the keys of the request parameters. The other members are
    /// operation codes, and both kinds are sent over the wire. Ping uses 121, outside the 1 to 23
    /// range of the other operations.
    /// </summary>
    public enum REQUEST_CODE
    {
        /// <summary>
        /// (int) TAG  .
        /// </summary>
        REQUEST_TAG = 200,

        /// <summary>
        /// (byte) TAG .
        /// </summary>
        REQUEST_CODE = 100,

        /// <summary>
        /// Uses the same value as MST_SERVER_PING.
        /// </summary>
        MST_CLIENT_PING = 121,
        
        /// <summary>
        /// 1 . 
        /// </summary>
        MST_CLIENT_LOGIN = 1,

        /// <summary>
        /// 2 .
        /// </summary>
        MST_CLIENT_JOIN_ROOM = 2 ,

        /// <summary>
        /// 3 .
        /// </summary>
        MST_CLIENT_LEAVE_ROOM = 3 ,

        /// <summary>
        /// 4 .
        /// </summary>
        MST_CLIENT_SHOOTING_INFO = 4 ,

        /// <summary>
        /// 5 .
        /// </summary>
        MST_CLIENT_CREATE_FISH = 5 ,

        /// <summary>
        /// 6.
        /// </summary>
        MST_CLIENT_FISH_HEAD_SHOOT = 6 ,

        /// <summary>
        /// 7.
        /// </summary>
        MST_CLIENT_CHANGE_TYPE_GUN = 7 ,

        /// <summary>
        /// 8.
        /// </summary>
        MST_CLIENT_RECONNECT = 8 ,

        /// <summary>
        /// 9.
        /// </summary>
        MST_CLIENT_UPDATE_INFO = 9 ,

        /// <summary>
        /// 10.
        /// </summary>
        MST_CLIENT_QUIT_GAME = 10 ,

        /// <summary>
        /// 11.
        /// </summary>
        MST_CLIENT_SHOOTING_JACKPOT = 11 ,

        /// <summary>
        /// 12.
        /// </summary>
        MST_CLIENT_JOIN_NORMAL_GAME = 12 ,

        /// <summary>
        /// 13.
        /// </summary>
        MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM = 13 ,

        /// <summary>
        /// 14.
        /// </summary>
        MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR = 14 ,

        /// <summary>
        /// 15.
        /// </summary>
        MST_CLIENT_CHAT_IN_ROOM = 15 ,

        /// <summary>
        /// 16.
        /// </summary>
        MST_CLIENT_FAST_JOIN_ROOM = 16 ,

        /// <summary>
        /// 17.
        /// </summary>
        MST_CLIENT_VIEWER_JOINBOARD_REQUEST = 17,

        /// <summary>
        /// 18.
        /// </summary>
        MST_CLIENT_UPDATE_INFO_FOR_MINIGAME = 18,

        /// <summary>
        /// 19.
        /// </summary>
        MST_CLIENT_SHOOTING_ELECTRIC_FISH = 19,

        /// <summary>
        /// 20.
        /// </summary>
        MST_CLIENT_REQUEST_USE_TARGET_ITEM = 20,

        /// <summary>
        /// 21.
        /// </summary>
        MST_CLIENT_SHOOTING_DOUBLE_FISH = 21,

        /// <summary>
        /// 22.
        /// </summary>
        MST_CLIENT_REQUEST_DOUBLE_MONEY_POPUP = 22,

        /// <summary>
        /// 23.
        /// </summary>
        MST_CLIENT_REQUEST_DOUBLE_MONEY = 23,
    }
}

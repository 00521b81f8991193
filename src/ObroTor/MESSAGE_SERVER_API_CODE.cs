namespace ObroTor {

    /// <summary>
    /// The success code is 0 and every error is negative. Values are fixed by the server, so none
    /// may be renumbered.
    /// </summary>
    public enum MESSAGE_SERVER_API_CODE 
    {
        /// <summary>
        /// SUCCESS API .
        /// </summary>
        SUCCESS = 0,

        /// <summary>
        /// LOST ACCOUNT .
        /// </summary>
        AUTHENICAL = -10001,

        /// <summary>
        /// INVALID DATA .
        /// </summary>
        INVALIDDATA = -10008,

        /// <summary>
        /// SYSTEM ERROR .
        /// </summary>
        SYSTEMERROR = -99,

        /// <summary>
        /// ERROR CAPTCHA .
        /// </summary>
        ERRORCAPTCHA = -603,

        /// <summary>
        /// USER BLOCK .
        /// </summary>
        USERBLOCK = -48,

        /// <summary>
        /// FEATURE LOCK .
        /// </summary>
        FEATURELOCK = -999,

        /// <summary>
        /// GOLD ACCOUNT EMPTY .
        /// </summary>
        GOLD_ACCOUNT_NOT_EXIST = -215,

        /// <summary>
        /// NOT ENOUGH MONEY IN GOLD ACCOUNT .
        /// </summary>
        NOT_ENOUGH_GOLD = -232,

        /// <summary>
        /// NORMELOR ACCOUNT EMPTY .
        /// </summary>
        NORMELOR_ACCOUNT_NOT_EXIST = -50,

        /// <summary>
        /// NOT ENOUGH MONEY IN NORMELOR ACCOUNT .
        /// </summary>
        NOT_ENOUGH_NORMELOR = -51,

        /// <summary>
        /// GAME ROOM NOT EXIST .
        /// </summary>
        GAME_ROOM_NOT_EXIST = -233,

        /// <summary>
        /// HAVE PEOPLE PLAY CANT PAY .
        /// </summary>
        HAVE_PEOPLE_PLAY_CANT_PAY = -12130,

        /// <summary>
        /// TOO QUICKLY TRANSACTION .
        /// </summary>
        TRANSACTION_TOO_QUICKLY = -19921,

        /// <summary>
        /// NORMELOR PURCHASE TO INGAME GOLE SET MINIMUM IS 5000 NORMELOR .
        /// </summary>
        PURCHASE_GOLD_MINIMUM = -19922,

        /// <summary>
        /// GEM PURCHASE TO INGAME NORMELOR SET MINIMUM IS 500 GEM .
        /// </summary>
        PURCHASE_NORMELOR_MINIMUM = -19923,

        /// <summary>
        /// CANT PURCHASE BECAUSE PLAYING .
        /// </summary>
        PURCHASE_MOVE_TO_INGAME = -19924,

        /// <summary>
        /// AUTHEN CODE IS INCORRECT .
        /// </summary>
        INCORRECT_AUTHEN_CODE = -19925,
    }

}

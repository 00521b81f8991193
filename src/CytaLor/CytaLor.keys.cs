namespace CytaLor
{
    /// <summary>
    /// Parameter keys of the login request and the waiting-room replies (several names share a key:
    /// the request and the replies number their keys apart).
    /// </summary>
    public enum PARAM_NAME : byte
    {
        NICK_NAME = 1,
        PASSWORD = 2,
        PLATFORM = 3,
        MERCHANT = 4,
        EXPAND_INFO = 5,
        NICK_NAME_ARR = 1,
        MONEY_ARR = 2,
        TIME_START_MATCH = 3,
        MONEY_BATTERY3 = 4,
        LEVEL = 5,
        AVATAR_ID_ARR = 6,
        ROOM_ID = 7,
        NICK_NAME_ARR_VINJACK = 15,
        MONEY_ARR_VINJACK = 16,
        TIME_START_MATCH_VINJACK = 17,
        MONEY_BET_VINJACK = 18,
        AVATAR_ID_ARR_VINJACK = 19,
        LEVEL_ARR_VINJACK = 20,
        ROOM_ID_VINJACK = 21
    }

    /// <summary>Parameter keys of a join-room request.</summary>
    public enum JoinRoomParameterKey : byte
    {
        GAME_TYPE = 1,
        ROOM_TYPE = 2,
        LEVEL_ROOM = 3
    }

    /// <summary>Parameter keys of the reconnect request and of the ping and its reply.</summary>
    public enum ResponseParameterCodes : byte
    {
        USERNAME = 1,
        SESSION_KEY = 2,
        PLATFORM = 3,
        MERCHANT = 4,
        JSON = 5,
        IS_BOOT = 6,
        CLIENT_TIME_PING = 1,
        SERVER_TIME = 1,
        CLIENT_TIME = 2
    }

    /// <summary>Field order of a shot's "seat,vx,vy,gun,bulletId,time" text.</summary>
    public enum BULLET_INFO_INDEX
    {
        SITTING_ID,
        VELOCITY_X,
        VELOCITY_Y,
        GUN_ID,
        BULLET_ID,
        TIME_CREATE
    }
}

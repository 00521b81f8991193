using UnityEngine;

namespace CytaLor{
	/// <summary>
	/// A list of command with id from server push
	/// </summary>
	public enum COMMAND_SERVER{
		/// <summary>
		/// The commands are numbered implicitly, so NONE is 3, not 0; the default value means
		/// disconnect.
		/// </summary>
		DISCONNECT_FROM_SERVER,
		LOGIN_ERROR,
		OTHER_PLAYER_LOGIN,
		NONE,
		REGISTER_ERROR,
		KICK_PLAYER_FOR_NOT_ENOUGH_MONEY,
		NOT_ENOUGHT_CONDITION_JOIN_GAME,
		BLOCK_USER,
		NOT_CONNECT_AUTHEN_SERVER,
        COMMING_SOON,
		TIME_OUT_OFFLINE,
		KICK_PLAYER,
		GET_GAME_DATA_FAIL,
        RE_GET_COOKIE,
		WAITTING_REJECT_VIEWER,
		CONTENT_SERVER_SUCCESS,
		SHOOT_OTHER_PLAYER,
		KICK_FOR_IDLE
	}
}

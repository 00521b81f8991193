/*
 * Counting starts at one, so KICK_PLAYER is five and VIEWER_JOINBOARD_QUESTION seven; zero matches
 * none.
 */
using UnityEngine;

namespace CytaLor{
	public enum CONFIRM_MESSAGE{

		ENOUGHT_MONEY_JOIN_BOARD = 1,
		NOT_ENOUGHT_TO_EXCHANGE_NORMELOR,
		NOT_ENOUGHT_TO_EXCHANGE_GEM,
		EXCHANGE_MONEY_SUCCESSED,
		KICK_PLAYER,
		ROOM_LOGIC_ERROR,
		VIEWER_JOINBOARD_QUESTION
	}
}

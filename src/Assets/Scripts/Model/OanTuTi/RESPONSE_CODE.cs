namespace Assets.Scripts.Model.OanTuTi {

	/// <summary>
	/// Codes are numbers, and only SUCCESSFUL is zero; every failure is negative.
	/// </summary>
	public enum RESPONSE_CODE{
		// SUCCESSFUL
		SUCCESSFUL = 0,
		//CAN NOT  PROCESS YOUR REQUEST
		UNSUCCESSFUL = -99,
		// BLOCK ACCOUNT
		BLOCK_ACCOUNT = -48,
		// NOT HAS ACCOUNT
		NOT_HAS_ACCOUNT = -50,
		// NOT ENOUGHT MONEY
		NOT_ENOUGHT_MONEY = -51,
		// NICKNAME NOT NULL
		NICKNAME_NOT_NULL = -201,
		// INVALID SESSION CAN NOT FINISH
		INVALID_SESSION_CAN_NOT_FINISH = -207,
		// INVALID NOT IN SESSION
		INVALID_NOT_IN_SESSION = -208,
		//INVALID MONEY TYPE
		INVALID_MONEY_TYPE = -210,
		//INVALID MODE
		INVALID_MODE = -211,
		//INVALID ROOM
		INVALID_ROOM = -212,
		//INVALID NOT HAS SESSION
		INVALID_NOT_HAS_SESSION = -213,
		//BAN INVALID DATA
		INVALID_DATA = -232,
		// SECURITYTOKEN INVALID
		SECURITYTOKEN_INVALID = -400,
		//PLAYER_IS_PLAYING
		PLAYER_IS_PLAYING = -4001,
		//NETWWORK
		CANT_CONNECT = -5000,
		/// <summary>
		/// The client-side network codes sit in the -5000 range, apart from the codes above.
		/// </summary>
		NETWORDK_PROBLEM = -5001,
		ARENA_NOT_AVAIABLE = -5002,
		/// <summary>
		/// This is the only code far below the others; keep its value exactly.
		/// </summary>
		NEXT_REGISTER_ARENA = -115501,
		
	}

}

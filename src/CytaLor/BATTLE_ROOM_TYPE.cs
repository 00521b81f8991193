using UnityEngine;

namespace CytaLor{
	/// <summary>
	///  Define type of Battle Room
	/// </summary>
	public enum BATTLE_ROOM_TYPE{

		/// <summary>
		/// NONE is 0, so the room types run from 1 to 6.
		/// </summary>
		NONE,
		TYPE_1,
		TYPE_2,
		TYPE_3,
		TYPE_4,
		TYPE_5,
		TYPE_6
	}
}

/*
 * Members take implicit values counting up by one from NONE at zero, so inserting, removing or
 * reordering a member renumbers every member after it; blank lines and comments between groups add
 * no values.
 */
using UnityEngine;

namespace CytaLor{
	//This contains action_name in case the API using action_name for id to perform action
	public enum ACTION_BUNDLE{
		NONE,

		//normal
		BUTTON_LOBBY,
		IMPORT_POPUP,
		LIST_NORMAL_ROOM,
		LIST_BATTLE_ROOM,
		USER_WAITING,
		BOOM_EFFECT,

		//in-game action_names
		COIN,
		GUN,
		BULLET_INGAME,
		BULLET_OFFLINE,
		SNARE,
		/// <summary>
		/// With implicit numbering FISH_0 is 12 and FISH_n is 12 plus n, ending at FISH_15 as 27.
		/// </summary>
		FISH_0,
		FISH_1,
		FISH_2,
		FISH_3,
		FISH_4,
		FISH_5,
		FISH_6,
		FISH_7,
		FISH_8,
		FISH_9,
		FISH_10,
		FISH_11,
		FISH_12,
		FISH_13,
		FISH_14,
		FISH_15,
		TOP_END_PLAYER,
		JACKPOT_EFFECT,
		START_JACKPOT,
		START_FREE_GAME,


		ELEMENT_NORMAL_1,
		ELEMENT_NORMAL_2,
		ELEMENT_NORMAL_3,
		ELEMENT_BATTLE_1,
		ELEMENT_BATTLE_2,
		ELEMENT_BATTLE_3,
		ELEMENT_BATTLE_4,
		ELEMENT_BATTLE_5,

		USER_INFO_1,
		USER_INFO_2,
		USER_INFO_3,
		USER_INFO_4,

		BUTTON_BACK_TOP,
		LOAD_LIST_BUTTON,
		LOAD_JACKPOT_INGAME,
		INFO_USER_OFFLINE,
		INFO_USER_OFFLINE_AI,
		LOAD_LIST_BUTTON_OFFLINE,
		COUNT_DOWN_OFFLINE,
		COUNT_DOWN_INGAME,
		AUDIO,
		AUDIO_GAME,
		AUDIO_CHALLENGE
	}
}

/*
 * Implicit values: WAITING is zero and so the default; NONE is three.
 */
using UnityEngine;

namespace CytaLor{
	public enum ACTOR_STATUS{
		WAITING,
		PLAYING,
		PLAY_AGAIN,
		NONE
	}	
}

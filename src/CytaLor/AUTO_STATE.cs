/*
 * Implicit values starting at zero, so NONE is the default state.
 */
using UnityEngine;

namespace CytaLor{
	public enum AUTO_STATE{
		NONE,
		WAIT_AUTO,
		WAIT_NOT_AUTO
	}

}

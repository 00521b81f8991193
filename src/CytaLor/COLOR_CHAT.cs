/*
 * Internal to its assembly; implicit values put NONE at zero as default.
 */
using UnityEngine;

namespace CytaLor{
	enum COLOR_CHAT{

		NONE,
		YELLOW,
		RED,
		BLUE,
		GREEN,
		ORANGE,
	}
}

using UnityEngine;

namespace CytaLor{
	//Names of audios need play with single-time clip!!!
	public enum AUDIO_NAME_PLAY{
		/// <summary>
		/// NONE is 0, so an unset name plays no clip.
		/// </summary>
		NONE,
		CLICK_AUDIO,
		CLOSE_AUDIO
	}
}

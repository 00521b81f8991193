/*
 * Base MonoBehaviour for screens, holding a screen code plus empty overridable back and
 * popup-confirmation hooks.
 */
using UnityEngine;

namespace CytaLor
{
	public class BaseScreen : MonoBehaviour {

		public SCREEN_CODE screenCode;

		public virtual void OnBack() {
			
		}

		public virtual void HandleClickYesPopup() {
			
		}

	}


}

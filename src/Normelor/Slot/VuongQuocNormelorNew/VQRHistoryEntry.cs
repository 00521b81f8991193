/*
 * Holds the five text fields of one history row and can blank them all.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew {
    public class VQRHistoryEntry : MonoBehaviour {

        public Text TxtTime;
        public Text TxtRoom;
        public Text TxtNormelor;
        public Text TxtResult;
        public Text TxtWin;

        /// <summary>
        /// Unity also calls a MonoBehaviour method named Reset in the editor when the component is
        /// added or reset.
        /// </summary>
        public void Reset() {
            TxtTime.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtNormelor.text = string.Empty;
            TxtResult.text = string.Empty;
            TxtWin.text = string.Empty;
        }

    }
}

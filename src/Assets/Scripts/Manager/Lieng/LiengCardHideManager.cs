/*
 * Dims the three hidden card images to a grey tint when isBlear is true, or restores them to
 * untinted white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Lieng {
    public class LiengCardHideManager : MonoBehaviour {
        public Image Card1;
        public Image Card2;
        public Image Card3;

        public void BlearCard(bool isBlear) {
            Card1.color = isBlear == false ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
            Card2.color = isBlear == false ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
            Card3.color = isBlear == false ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
        }
    }
}

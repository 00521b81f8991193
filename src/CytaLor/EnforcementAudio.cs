/*
 * Plays the shared AudioManager's click or close sound when a pointer presses this UI object, as
 * chosen by audioEven.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CytaLor
{
    public class EnforcementAudio : MonoBehaviour, IPointerDownHandler
    {
        public AUDIO_NAME_PLAY audioEven;

        public void OnPointerDown(PointerEventData eventData)
        {
            // Any other enum value plays nothing.
            if (audioEven == AUDIO_NAME_PLAY.CLICK_AUDIO)
            {
                AudioManager.getInst().PlayClickAudio();
            }
            else if (audioEven == AUDIO_NAME_PLAY.CLOSE_AUDIO)
            {
                AudioManager.getInst().PlayCloseAudio();
            }
        }
    }
}

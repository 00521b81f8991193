/*
 * Shows one random reel icon taken from the sprite list on VqrTourSpinManager.
 */
using UnityEngine;
using Assets.Scripts.Manager.Tournament.VqrTour.Manager;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.VqrTour
{
    public class VqrTourSpinItemScript : MonoBehaviour
    {
        private int itemIndex;

        private void Start()
        {
            itemIndex = 0;
        }

        public void SetItem()
        {
            // Integer Random.Range excludes its upper bound, so the index is 0 to 6 and ListSprite
            // needs at least seven sprites.
            itemIndex = Random.Range(0, 7);
            gameObject.GetComponent<Image>().sprite = BSingleton<VqrTourSpinManager>.Instance.ListSprite[itemIndex];
        }

    }
}

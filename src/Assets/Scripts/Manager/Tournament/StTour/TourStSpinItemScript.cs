/*
 * Shows a randomly chosen blurred symbol on this image, used as filler while a reel spins.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Manager.Tournament.StTour.Manager;

namespace Assets.Scripts.Manager.Tournament.StTour
{
    public class TourStSpinItemScript : MonoBehaviour
    {
        int itemIndex;

        void Start()
        {
            itemIndex = 0;
        }

        public void SetRandomItem()
        {
            // The integer overload excludes the upper bound, giving 0 to 10, so ListSpriteBlur
            // needs at least 11 sprites.
            itemIndex = Random.Range(0, 11);
            GetComponent<Image>().sprite = TourStSpinManager.Instance.ListSpriteBlur[itemIndex];
        }
    }
}

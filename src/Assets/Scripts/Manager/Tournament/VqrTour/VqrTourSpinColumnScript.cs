/*
 * Holds one reel column's filler icons, and ResetIcon_SecondaryObj gives each of them a fresh
 * random sprite through SetItem.
 */
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.VqrTour
{
    public class VqrTourSpinColumnScript : MonoBehaviour
    {

        public VqrTourSpinItemScript[] ListSecondaryObjects;

        public void ResetIcon_SecondaryObj()
        {
            for (int i = 0; i < ListSecondaryObjects.Length; i++)
            {
                ListSecondaryObjects[i].SetItem();
            }
        }
    }
}

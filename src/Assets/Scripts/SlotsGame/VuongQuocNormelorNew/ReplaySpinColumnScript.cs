/*
 * Gathers eight replay item scripts from children named SecondaryObject/ImageItem1 to ImageItem8
 * in Start, so that ResetIcon_SecondaryObj can later give each one a new random sprite.
 */
using UnityEngine;

namespace Assets.Scripts.SlotsGame.VuongQuocNormelorNew
{
    public class ReplaySpinColumnScript : MonoBehaviour
    {

        private ReplaySpinItemScript[] _listSecondaryObjects = new ReplaySpinItemScript[8];    //liest nhung Icon secondary object


        void Start()
        {
            Init();
        }

        void Init()
        {

            for (int i = 0; i < 8; i++)
            {

                // The child names are one-based, so slot 0 holds ImageItem1.
                _listSecondaryObjects[i] = transform.FindChild("SecondaryObject/ImageItem" + (i + 1)).GetComponent<ReplaySpinItemScript>();

            }
        }


        public void ResetIcon_SecondaryObj()
        {
            for (int i = 0; i < _listSecondaryObjects.Length; i++)
            {
                _listSecondaryObjects[i].SetItem();
            }
        }
    }
}

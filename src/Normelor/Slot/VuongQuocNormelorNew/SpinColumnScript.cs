/*
 * Collects eight SpinItemScript components from SecondaryObject/ImageItem1 to ImageItem8 in Start,
 * and ResetIcon_SecondaryObj gives each a new random sprite, so it must not run before Start has
 * filled the array.
 */
using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class SpinColumnScript : MonoBehaviour
    {

        SpinItemScript[]
            _listSecondaryObjects = new SpinItemScript[8];

        void Start()
        {
            Init();
        }

        void Init()
        {

            for (int i = 0; i < 8; i++)
            {

                _listSecondaryObjects[i] = transform.FindChild("SecondaryObject/ImageItem" + (i + 1)).GetComponent<SpinItemScript>();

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

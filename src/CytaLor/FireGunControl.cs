/*
 * Plays a gun's muzzle flash by stepping an Image through the sprite set chosen by ChangeFireGun,
 * then hiding the image. Show starts the animation from the first frame and Hide cancels it early.
 * Awake sets the default set to gun1.
 */
namespace CytaLor
{

    using UnityEngine;
    using System.Collections;
    using UnityEngine.UI;

    public class FireGunControl : MonoBehaviour
    {

        public Image imageFire;

        Sprite[] listFire;
        public Sprite[] gun1;
        public Sprite[] gun2;
        public Sprite[] gun3;
        public Sprite[] gun4;
        public Sprite[] gun5;
        public Sprite[] gun6;
        public Sprite[] gun7;
        public Sprite[] gunSpecter;

        /// <summary>
        /// Seconds per flash frame.
        /// </summary>
        public float time = 0.1f;
        int index;
        float progress;

        void Awake()
        {
            imageFire.gameObject.SetActive(false);
            listFire = new Sprite[4];

            listFire = gun1;
        }

        public void Show()
        {
            imageFire.gameObject.SetActive(true);
            progress = 0;
            index = 0;
            imageFire.sprite = listFire[index];
            // The native size is applied only for the first frame, so later frames keep that size.
            imageFire.SetNativeSize();
            StartCoroutine(HideSeconds());
        }

        IEnumerator HideSeconds()
        {
            // Advances one frame each time progress reaches 1. With 4 sprites and time 0.1, the
            // flash steps through three more frames in about 0.3 seconds and then the image is
            // hidden.
            while (index < listFire.Length - 1)
            {
                progress += Time.deltaTime / time;
                if (progress >= 1)
                {
                    progress = 0;
                    index++;
                    imageFire.sprite = listFire[index];
                }
                yield return null;
            }
            imageFire.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ids 1 to 7 select gun1 to gun7 and id 8 selects the special set. Any other id keeps the
        /// current set. The change takes effect on the next Show.
        /// </summary>
        public void ChangeFireGun(int gunId)
        {
            if (gunId == 1)
            {
                listFire = gun1;
            }
            else if (gunId == 2)
            {
                listFire = gun2;
            }
            else if (gunId == 3)
            {
                listFire = gun3;
            }
            else if (gunId == 4)
            {
                listFire = gun4;
            }
            else if (gunId == 5)
            {
                listFire = gun5;
            }
            else if (gunId == 6)
            {
                listFire = gun6;
            }
            else if (gunId == 7)
            {
                listFire = gun7;
            }
            else if (gunId == 8)
            {
                listFire = gunSpecter;
            }
        }

        public void Hide()
        {
            // Stops any running flash before index and progress are reset.
            StopAllCoroutines();
            progress = 0;
            index = 0;
            imageFire.gameObject.SetActive(false);
        }
    }
}

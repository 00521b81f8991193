/*
 * Plays a snare effect at a given spot and then returns it to ObjectPool. ChangeSnare picks the
 * sprite set for a gun id and decides whether it plays as a net. HideSeconds either steps through
 * the frames or scales the first frame up, then recycles the object. The Init overload without a
 * gun id reuses whatever set and mode the last ChangeSnare left.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace CytaLor
{
    public class SnareView : MonoBehaviour
    {
        public Sprite[] listSnare;
        public Sprite[] snare1;
        public Sprite[] snare2;
        public Sprite[] snare3;
        public Sprite[] snare4;
        public Sprite[] snare5;
        public Sprite[] snare6;
        public Sprite[] snare7;
        public Sprite[] snareSpecter;
        /// <summary>
        /// Seconds per frame in frame-stepping mode. With the default 0.1 and five frames, the last
        /// frame appears after about 0.4 s.
        /// </summary>
        public float time = 0.1f;
        /// <summary>
        /// Seconds the net takes to scale from 0.5 to full size.
        /// </summary>
        private float timeNet = 0.3f;
        int index;
        float progress;
        public Image snareImg;

        bool isNet;
        public void Init(RectTransform rTrans, int gunId)
        {
            ChangeSnare(gunId);
            progress = 0;
            index = 0;
            snareImg.sprite = listSnare[index];
            snareImg.gameObject.transform.localScale = Vector3.one;
            snareImg.SetNativeSize();
            // StartCoroutine runs HideSeconds right away up to its first yield. With a one-sprite
            // set the loop never runs, so the view is recycled during this call.
            StartCoroutine(HideSeconds());
            GetComponent<RectTransform>().position = rTrans.position;
        }

        public void Init(RectTransform rTrans)
        {
            progress = 0;
            index = 0;
            snareImg.sprite = listSnare[index];
            snareImg.gameObject.transform.localScale = Vector3.one;
            snareImg.SetNativeSize();
            StartCoroutine(HideSeconds());
            GetComponent<RectTransform>().position = rTrans.position;
        }

        IEnumerator HideSeconds()
        {
            if(!isNet)
            {


                while (index < listSnare.Length - 1)
                {

                    // progress counts frame periods. Each time it reaches 1, the next sprite is
                    // shown and the count restarts, ending on the last sprite.
                    progress += Time.deltaTime / time;
                    if (progress >= 1)
                    {
                        progress = 0;
                        index++;
                        snareImg.sprite = listSnare[index];
                    }
                    yield return null;
                }
            }
            else
            {
                while (progress <= 1)
                {
                    // In net mode progress rises by deltaTime / timeNet, so the scale reaches full
                    // size after about 0.3 s.
                    snareImg.gameObject.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), Vector3.one, progress);
                    progress += Time.deltaTime / timeNet;

                    yield return null;
                }              
            }



            Destroy();
        }

        private void Destroy()
        {
            // Stopping coroutines keeps a running HideSeconds from touching the object once it is
            // back in the pool.
            StopAllCoroutines();
            ObjectPool.Recycle(gameObject);
        }

        public void ChangeSnare(int gunId)
        {
            if (gunId == 1)
            {
                listSnare = snare1;
            }
            else if (gunId == 2)
            {
                listSnare = snare2;
            }
            else if (gunId == 3)
            {
                listSnare = snare3;
            }
            else if (gunId == 4)
            {
                listSnare = snare4;
            }
            else if (gunId == 5)
            {
                listSnare = snare5;
            }
            else if (gunId == 6)
            {
                listSnare = snare6;
            }
            else if (gunId == 7)
            {
                listSnare = snare7;
            }
            else if (gunId == 8)
            {
                listSnare = snareSpecter;
            }

            // Gun ids 1 and 2 play as a growing net. Every other id uses frame stepping, including
            // ids outside 1 to 8, which leave listSnare unchanged.
            if(gunId == 1 || gunId == 2)
            {
                isNet = true;
            }
            else
            {
                isNet = false;
            }
        }
    }
}

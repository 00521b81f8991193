/*
 * One reel icon: SetItem shows a random sprite (index 0 to 6) from SpinManager's list, and
 * RunEffect sets the Animator's isRun flag for 0.75 seconds as a short highlight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class SpinItemScript : MonoBehaviour
    {

        private int itemIndex = 0;
        public Animator Anim;


        void Start()
        {
            itemIndex = 0;
            Anim = this.GetComponent<Animator>();
        }

        public void SetItem()
        {
            itemIndex = Random.Range(0, 7);
            this.GetComponent<Image>().sprite = SpinManager.Instance.ListSprite[itemIndex];
        }

        public void RunEffect()
        {
            StartCoroutine(IESetEffect());
        }

        public void ResetEffect()
        {
            // Skips the call when the Animator is not initialized, for example while the object is
            // inactive.
            if (Anim.isInitialized)
                Anim.SetBool("isRun", false);
        }

        IEnumerator IESetEffect()
        {
            Anim.SetBool("isRun", true);
            yield return new WaitForSeconds(0.75f);
            Anim.SetBool("isRun", false);

        }



    }
}

/*
 * Shows a one-line notice that slides from `from` to `to` over duration seconds, stays about one
 * second, then hides. A new notice while one is showing replaces the text and restarts the slide;
 * isPlay stops a second coroutine from starting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Lean;


namespace CytaLor
{
    public class RoomNotifyControl : MonoBehaviour
    {
        public Text info;

        public Vector3 from;
        public Vector3 to;

        public float duration;
        public RectTransform rect;

        private float progress;
        private bool isPlay;

        public void ShowNotifyJoinRoom(string name)
        {
            info.text = name + " " + LeanLocalization.Translations["UserJoinRoom"].Text;

            gameObject.SetActive(true);
            rect.localPosition = from;
            progress = 0;

            if (!isPlay)
            {
                isPlay = true;
                StartCoroutine(ShowNofityProcess());
            }
        }

        public void ShowNotify(string notify)
        {
            info.text = notify;

            gameObject.SetActive(true);
            rect.localPosition = from;
            progress = 0;

            if (!isPlay)
            {
                isPlay = true;
                StartCoroutine(ShowNofityProcess());
            }
        }

        private IEnumerator ShowNofityProcess()
        {
            // progress from 0 to 1 drives the slide. From 1 to 2 it advances by raw deltaTime,
            // giving a one-second hold whatever the duration.
            while (progress < 2)
            {
                if (progress < 1)
                {
                    rect.localPosition = Vector3.Lerp(from, to, progress);
                    progress += Time.deltaTime / duration;
                }
                else
                {
                    progress += Time.deltaTime;
                }

                yield return new WaitForEndOfFrame();
            }
            Hide();
        }

        public void Hide()
        {
            // isPlay must be cleared here: deactivating the object stops the coroutine, and
            // otherwise the next notice would never start it.
            isPlay = false;
            gameObject.SetActive(false);
        }

    }
}

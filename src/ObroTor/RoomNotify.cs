/*
 * Shows a text banner that slides from y=-470 to y=-320 in 0.5 seconds, holds for about one
 * second, then deactivates itself. ShowNotify restarts the slide from the bottom. If a run is
 * already playing, it resets progress for the running coroutine instead of starting a second one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace ObroTor
{
    public class RoomNotify : MonoBehaviour
    {
        Text info;

        Vector3 from;
        Vector3 to;

        float duration;

        RectTransform rect;

        float progress;

        bool isPlay;

        public void CreateReference()
        {
            rect = GetComponent<RectTransform>();
            info = MiniDragonUtils.FindChildByName<Text>(gameObject, "RoomNotifyText");

            from = new Vector3(0, -470, 0);
            to = new Vector3(0, -320, 0);

            duration = 0.5f;
        }
        void Awake()
        {
            CreateReference();
        }
        /// <summary>
        /// Unity stops coroutines when the object is deactivated, so isPlay is cleared to let the
        /// next ShowNotify start a fresh one.
        /// </summary>
        void OnDisable()
        {
            isPlay = false;
        }

        public void ShowNotify(string notify)
        {
            gameObject.SetActive(true);
            info.text = notify;
            rect.localPosition = from;
            progress = 0;
            if (!isPlay)
            {
                isPlay = true;
                StartCoroutine(ShowNofityProcess());
            }
        }
        /// <summary>
        /// progress runs from 0 to 1 during the slide, stepping by deltaTime divided by duration.
        /// From 1 to 2 it counts plain seconds, so one run lasts about 0.5 s plus 1 s.
        /// </summary>
        IEnumerator ShowNofityProcess()
        {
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
            isPlay = false;
            gameObject.SetActive(false); 
        }
    }
}

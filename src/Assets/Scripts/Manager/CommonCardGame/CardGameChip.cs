/*
 * Represents one chip marker for a seat. Show tags it with an account id and displays a grouped
 * value, or hides it when the value is not positive. MoveChipTo flies it to a target, hides it and
 * puts it back at the local position captured in Awake. Hide clears the account id to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.CommonCardGame
{
    public class CardGameChip : MonoBehaviour
    {
        public Text TxtChip;
        public Image ImgChip;
        public Vector3 BasePosition;

        public long AccountId;

        private void Awake()
        {
            BasePosition = transform.localPosition;
        }

        public void Show(long chipValue)
        {
            // The single-argument overload leaves AccountId as it was, even when it hides the chip
            // here.
            if (chipValue <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            TxtChip.text = Utils.NumberGroup(chipValue);
        }

        public IEnumerator FadeIn(float duration)
        {
            // The text and icon fades are started without waiting. The caller waits only on the
            // root Image fade, and all three share the same duration.
            StartCoroutine(Utils.FadeIn(TxtChip, duration));
            StartCoroutine(Utils.FadeIn(ImgChip, duration));
            yield return StartCoroutine(Utils.FadeIn(transform.GetComponent<Image>(), duration));
        }
        public void Show(long accountId, long chipValue)
        {
            AccountId = accountId;
            Show(chipValue);
        }

        /// <summary>Flies the chip to the target over time seconds, then hides it.</summary>
        public IEnumerator MoveChipTo(GameObject target, float time)
        {
            var from = transform.position;
            // The target position is read every frame, so a moving target is followed. If time is
            // 0 or less, the loop is skipped and the chip jumps straight to the target.
            for (float t = 0; t < time; t += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(from, target.transform.position, t / time);
                yield return null;
            }
            transform.position = target.transform.position;
            Hide();
            // The flight writes a world position, so the local slot position is restored after
            // hiding. The next Show then appears in the original place.
            transform.localPosition = BasePosition;
        }

        public void Hide()
        {
            AccountId = 0;
            gameObject.SetActive(false);
        }
    }
}

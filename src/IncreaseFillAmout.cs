
/*
 * Animates the fill amount of the Image on this GameObject toward a target value in small timed
 * steps. StartIncreaseAmout starts a coroutine that walks the value up or down and then sets it
 * exactly to the target. The Image is looked up in Start.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class IncreaseFillAmout : MonoBehaviour
{
    Image img;
    // Use this for initialization
    void Start()
    {
        img = this.gameObject.GetComponent<Image>();
    }

    public void StartIncreaseAmout(float targetAmout)
    {
        // Each call starts its own coroutine, and nothing here stops one that is already running.
        StartCoroutine(IncreaseAmout(targetAmout));
    }

    IEnumerator IncreaseAmout(float targetAmout)
    {
        bool isIncrease = true;
        float currentAmout = img.fillAmount;

        float timeRate = 0.0125f;

        if (targetAmout < currentAmout)
            isIncrease = false;

        // The step is the gap divided by 11.25, so the walk takes about twelve steps. For example,
        // 0.2 to 0.65 gives 0.04 per step, so the fill shows 0.2, 0.24 … 0.64, and the final
        // assignment then lands on 0.65.
        float diffPerSec = (targetAmout - currentAmout) / 11.25f;

        if (img == null)
        {
            img = this.gameObject.GetComponent<Image>();

            yield break;
        }

        if (isIncrease)
        {
            while (currentAmout < targetAmout)
            {
                img.fillAmount = currentAmout;

                yield return new WaitForSeconds(timeRate);

                currentAmout += diffPerSec;
            }
        }
        else
        {
            while (currentAmout > targetAmout)
            {
                img.fillAmount = currentAmout;

                yield return new WaitForSeconds(timeRate);

                currentAmout += diffPerSec;
            }
        }
        img.fillAmount = targetAmout;
    }
    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Button that becomes non-interactable 0.1 seconds after Awake and is made interactable again on
 * each left mouse press anywhere.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayButton : Button
{
    private void Awake()
    {
        StartCoroutine(DestroyClick());
    }

    IEnumerator DestroyClick()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Button>().interactable = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GetComponent<Button>().interactable = true;
        }
    }
}

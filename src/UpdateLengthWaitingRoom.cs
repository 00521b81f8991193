/*
 * Each frame, sets the image's width to startValue plus heso times its local x gap to target,
 * minus extraValue; the height stays 34.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateLengthWaitingRoom : MonoBehaviour {


    public GameObject target;
    public Image cur;
    public float startValue;
    public float heso;
    public float extraValue;

    // Update is called once per frame
    void Update ()
	{
        cur.rectTransform.sizeDelta = new Vector2(startValue + heso * (target.transform.localPosition.x - cur.transform.localPosition.x) - extraValue, 34);
    }
}

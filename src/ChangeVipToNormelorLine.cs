/*
 * Holds one line's text fields and trade button; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeVipToNormelorLine : MonoBehaviour
{
    public Text txtLevelName;
    public Text txtCurrentVipPoint;
    public Text txtNormelorValue;
    public Button btnTrade;

	void Start ()
    {

	}

    void Update ()
    {

	}
}

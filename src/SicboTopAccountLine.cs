/*
 * Unity component exposing four Inspector-assignable Text fields; its empty Start and Update do
 * nothing.
 */
using UnityEngine;

public class SicboTopAccountLine : MonoBehaviour 
{
    public UnityEngine.UI.Text txtTime;
    public UnityEngine.UI.Text txtNickName;
    public UnityEngine.UI.Text txtJackPot;
	public UnityEngine.UI.Text txtPrize;

    void Start () 
    {
	
	}
	
	void Update () {
	
	}
}

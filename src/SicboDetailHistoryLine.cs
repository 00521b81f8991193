using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the detail table; the fields are set by SicboDetailHistory.
/// </summary>
public class SicboDetailHistoryLine : MonoBehaviour {

    public Text txtSessionID;
    public Text txtDateTime;
    public Text txtGate;
    public Text txtResult;
    public Text txtBet;
    public Text txtGetPrize;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

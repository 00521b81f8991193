/*
 * Switches between the jackpot panel and the top panel, disabling the button of the visible one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboRank : MonoBehaviour {

	// Use this for initialization
    public Button btnJackpot;
    public Button btnTop;

    public GameObject panelJackpot;
    public GameObject panelTop;
	void Start () {
        btnJackpot.onClick.AddListener(ShowJackPot);
        btnTop.onClick.AddListener(ShowTop);
	}

    private void ShowJackPot()
    {
        panelJackpot.SetActive(true);
        panelTop.SetActive(false);
        btnTop.interactable = true;
        btnJackpot.interactable = false;
    }
    private void ShowTop()
    {
        panelJackpot.SetActive(false);
        panelTop.SetActive(true);
        btnTop.interactable = false;
        btnJackpot.interactable = true;
    }
    // Update is called once per frame
    void Update () {
		
	}
}

/*
 * Shows one past roll with three dice sprites and the sum, colouring the sum differently when it
 * is the most recent roll.
 */
using Assets.Scripts.Model.Sicbo;
using UnityEngine;
using UnityEngine.UI;

public class SicboStatiticsElement : MonoBehaviour {

	// Use this for initialization
    public Image imgDice1;
    public Image imgDice2;
    public Image imgDice3;
    public Text txtResult;

    private SicBoManager _sicboManager;
	void Start ()
	{
	    // SetData can run before Start on a freshly cloned element, so SetData fetches the manager
	    // itself when needed.
	    _sicboManager = SicBoManager.Instance;
	}

    public void SetData(SicboHistoryAccountResponse history, bool isLastHistory)
    {
        if (_sicboManager == null)
        {
            _sicboManager = SicBoManager.Instance;
        }
        // Dice values 1–6 index the sprites 0–5.
        imgDice1.sprite = _sicboManager.lsSpriteDice[history.dice1-1];
        imgDice2.sprite = _sicboManager.lsSpriteDice[history.dice2-1];
        imgDice3.sprite = _sicboManager.lsSpriteDice[history.dice3-1];
        txtResult.text = history.sumDice.ToString();
        if (isLastHistory)
        {
            txtResult.color = new Color(0.08235294f, 0.93333334f, 0.6666667f);
        }
        else
        {
            txtResult.color = Color.white;
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}

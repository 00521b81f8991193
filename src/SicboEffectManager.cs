/*
 * Plays the dice roll and the prize presentation that follows a Sicbo bet result. StartDice sets
 * the three dice faces and their sum, stores the response and starts the "Dice" animation. When
 * AnimationControl reports that animation finished, FinishAnimation highlights the winning gates
 * and starts the ShowPrize coroutine. ShowPrize picks a normal or jackpot sequence and ends by
 * calling SicBoManager.EndNewGame. EndEffect hides every layer and returns the animation to
 * "Idle".
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;
using UnityEngine.UI;

public class SicboEffectManager : MonoBehaviour {

	// Use this for initialization
    public GameObject playDice;

    /// <summary>
    /// Dice face sprites indexed by face value minus one, so face 1 is index 0.
    /// </summary>
    public List<Sprite> lsDot = new List<Sprite>();
    public GameObject result;
    public GameObject norEffect;
    public GameObject minorJackpot;
    public GameObject majorJackpot;
    public GameObject grandJackpot;
    public GameObject jackPotWin;
    public TextNumberHelper txtNorWin;
    public TextNumberHelper txtJackpotWin;

    public Image imgDice1;
    public Image imgDice2;
    public Image imgDice3;
    public Text txtResult;

    private AnimationControl _aniControl;
    private SicBoManager _sicboManager;
    /// <summary>
    /// Stored by StartDice and read later by the animation callback and ShowPrize, which run after
    /// the roll ends.
    /// </summary>
    private SicboBetResponse _resultResponse;

    void Start ()
    {
        _sicboManager = SicBoManager.Instance;
        _aniControl = gameObject.GetComponent<AnimationControl>();
        // The finish callback is registered once here; StartDice depends on it to move on to the
        // prize stage.
        _aniControl.FinishAction = FinishAnimation;
    }
    
    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Expects diceData such as "3,5,6". Anything not split into exactly three parts returns before
    /// any state changes. That example sets sprites 2, 4 and 5 and the sum text "14".
    /// </summary>
    public void StartDice(SicboBetResponse betResponse)
    {        
        var dices = betResponse.diceData.Split(',');
        if (dices.Length != 3)
            return;
        imgDice1.sprite = lsDot[int.Parse(dices[0]) - 1];
        imgDice2.sprite = lsDot[int.Parse(dices[1]) - 1];
        imgDice3.sprite = lsDot[int.Parse(dices[2]) - 1];
        txtResult.text = (int.Parse(dices[0]) + int.Parse(dices[1]) + int.Parse(dices[2])).ToString();

        _resultResponse = betResponse;
        _aniControl.Play("Dice");
        playDice.SetActive(true);
    }

    public void EndEffect()
    {
        playDice.SetActive(false);
        result.SetActive(false);
        norEffect.SetActive(false);
        jackPotWin.SetActive(false);
        minorJackpot.SetActive(false);
        majorJackpot.SetActive(false);
        grandJackpot.SetActive(false);
        _aniControl.Play("Idle");
    }

    //Callback
    private void FinishAnimation(string animationName)
    {
        // Callbacks for other animations, such as "Win" or "Idle", are ignored, so only the end of
        // the roll continues the flow.
        if (animationName != "Dice")
            return;
        _aniControl.Play("Idle");
        
        //Result
        result.SetActive(true);
        _sicboManager.betManager.ActiveGateWin(_resultResponse.locationData);

        StartCoroutine(ShowPrize());
    }

    private IEnumerator ShowPrize()
    {
        yield return new WaitForSeconds(1f);
        // A jackpot id of 0 or a zero jackpot value both take the ordinary path. The game always
        // ends after 3 s with a winning count-up or after 2 s without a win, counted from the
        // initial 1 s pause.
        if (_resultResponse.jackpotID == 0 || _resultResponse.jackpotPrizeValue == 0)
        {
            if (_resultResponse.totalPrizeValue > 0)
            {
                norEffect.SetActive(true);
                txtNorWin.IncreaseFromZeroTo(_resultResponse.totalPrizeValue);
                yield return new WaitForSeconds(3f);
                _sicboManager.EndNewGame();
            }
            else
            {
                yield return new WaitForSeconds(2f);
                _sicboManager.EndNewGame();
            }
        }
        else
        {
            // Waits for the jackpot reel sequence to finish completely before the win panel
            // appears.
            yield return StartCoroutine(_sicboManager.jackpotManager.ShowWinJackPot(_resultResponse));
            
            jackPotWin.SetActive(true);
            _aniControl.Play("Win");
            txtJackpotWin.IncreaseFromZeroTo(_resultResponse.totalPrizeValue + _resultResponse.jackpotPrizeValue);
            // Each jackpot id adds a different set of layers and hold time: id 1 shows three
            // layers for 7 s, 2 shows two for 5 s, 3 shows one for 4 s and 4 none for 3 s. Any
            // other id ends with no hold.
            if (_resultResponse.jackpotID == 1)
            {
                minorJackpot.SetActive(true);
                majorJackpot.SetActive(true);
                grandJackpot.SetActive(true);
                yield return new WaitForSeconds(7f);
            }
            
            if (_resultResponse.jackpotID == 2)
            {
                minorJackpot.SetActive(true);
                majorJackpot.SetActive(true);
                yield return new WaitForSeconds(5f);
            }

            if (_resultResponse.jackpotID == 3)
            {
                minorJackpot.SetActive(true);
                yield return new WaitForSeconds(4f);
            }

            if (_resultResponse.jackpotID == 4)
            {
                yield return new WaitForSeconds(3f);
            }
            _sicboManager.EndNewGame();
        }

        
    }
}

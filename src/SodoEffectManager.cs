/*
 * Shows a big-win or jackpot panel, counts the prize up from zero and plays the matching
 * animation. TurnOffEffect returns to Idle and zeroes both counters, either from the exit button
 * or after a delay set by StartTurnOffEffect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SodoEffectManager : MonoBehaviour
{
    private AnimationControl _animationController;
    public Button btnExit;

    public TextNumberHelper txtBigWinPrize;
    public TextNumberHelper txtJackPotPrize;

    public GameObject panelBigWin;
    public GameObject panelJackPot;

    private Coroutine _IETimePlayEffect;

    private void Start()
    {
        // Needs an AnimationControl on this GameObject. The Show methods rely on it being fetched
        // here.
        _animationController = gameObject.GetComponent<AnimationControl>();

        btnExit.onClick.AddListener(TurnOffEffect);
    }

    public void ShowJackPot(long jackPotvalue)
    {
        panelJackPot.SetActive(true);

        txtJackPotPrize.IncreaseFromZeroTo(jackPotvalue);

        _animationController.Play("JackPot");
    }
    public void ShowBigWin(long bigWinValue)
    {
        panelBigWin.SetActive(true);

        txtBigWinPrize.IncreaseFromZeroTo(bigWinValue);

        _animationController.Play("BigWin");
    }

    public void StartTurnOffEffect(float time)
    {
        // Cancelling the pending timer means only the latest delay triggers the turn-off.
        if (_IETimePlayEffect != null)
            StopCoroutine(_IETimePlayEffect);
        _IETimePlayEffect = StartCoroutine(IETurnOffEffect(time));
    }

    private IEnumerator IETurnOffEffect(float time)
    {
        yield return new WaitForSeconds(time);

        TurnOffEffect();
    }
    public void TurnOffEffect()
    {
        _animationController.Play("Idle");
        if (_IETimePlayEffect != null)
            StopCoroutine(_IETimePlayEffect);
        txtBigWinPrize.SetTo(0);
        txtJackPotPrize.SetTo(0);
    }

    private void Update()
    {
    }
}

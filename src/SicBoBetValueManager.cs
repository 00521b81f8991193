/*
 * Lets the player choose the chip amount used by later bets from five fixed buttons. Choosing one
 * stores the amount in SicBoManager.Instance.BetValue and marks the chosen button by making it
 * non-interactable, while every other button is made interactable again. While the auto play
 * toggle is on, a choice is refused with a notice and nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicBoBetValueManager : MonoBehaviour
{
    public Button btnBet1K;
    public Button btnBet5K;
    public Button btnBet10K;
    public Button btnBet100K;
    public Button btnBet1M;

    // Use this for initialization
    void Start()
    {
        btnBet1K.onClick.AddListener(() =>
        {
            ChangeBetValue(1000);
        });
        btnBet5K.onClick.AddListener(() =>
        {
            ChangeBetValue(5000);
        });
        btnBet10K.onClick.AddListener(() =>
        {
            ChangeBetValue(10000);
        });
        btnBet100K.onClick.AddListener(() =>
        {
            ChangeBetValue(100000);
        });
        btnBet1M.onClick.AddListener(() =>
        {
            ChangeBetValue(1000000);
        });
    }



    /// <summary>
    /// Re-enables all five buttons, then disables the one whose amount matches, so exactly one
    /// reads as selected. An amount matching no button leaves all five enabled but is still stored.
    /// </summary>
    private void ChangeBetValue(int betValue)
    {

        // Checked before any button or value changes, so a refused choice leaves the previous
        // selection fully intact.
        if (SicBoManager.Instance.isAutoPlay.isOn)
        {
            SicBoManager.Instance.ShowNotify("Không thể thực hiện khi đang chơi tự động!");
            return;
        }
        btnBet1K.interactable = btnBet5K.interactable = btnBet10K.interactable = btnBet100K.interactable =
        btnBet1M.interactable = true;

        if (betValue == 1000)
        {
            btnBet1K.interactable = false;
        }
        if (betValue == 5000)
        {
            btnBet5K.interactable = false;
        }
        if (betValue == 10000)
        {
            btnBet10K.interactable = false;
        }
        if (betValue == 100000)
        {
            btnBet100K.interactable = false;
        }
        if (betValue == 1000000)
        {
            btnBet1M.interactable = false;
        }
        // Resizes every button image to its sprite's native size once the interactable states have
        // been set.
        btnBet1K.image.SetNativeSize();
        btnBet5K.image.SetNativeSize();
        btnBet10K.image.SetNativeSize();
        btnBet100K.image.SetNativeSize();
        btnBet1M.image.SetNativeSize();
        SicBoManager.Instance.BetValue = betValue;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

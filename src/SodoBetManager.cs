/*
 * Drives the bet controls of the Sodo play screen. Each click handler stores a bet-type code and a
 * location ID, then SetBet disables every control and sends the pair to the server connector, or
 * in trial mode to the local trial manager. UpdateBetGate takes a game state, re-enables gates
 * whose location has a nonzero rate and refreshes the finish, 50/50 and dump-cart buttons. It also
 * caches that state, so a failed server bet can replay it. ResetNewgame returns everything to the
 * start button.
 */
using Assets.Scripts.Model.SoDo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SodoBetManager : MonoBehaviour
{
    public Button btnBetUp;
    public Button btnBetDown;
    public Button btnBetRed;
    public Button btnBetRedUp;
    public Button btnBetRedDown;
    public Button btnBetYellow;
    public Button btnBetYellowUp;
    public Button btnBetYellowDown;
    public Button btnBetGreen;
    public Button btnBetGreenUp;
    public Button btnBetGreenDown;

    public Button btn50_50;
    public Button btnDumpCart;
    public Button btnFinish;
    public Button btnStart;
    public Button btnStartTrial;

    public Text txtValueBetUp;
    public Text txtValueBetDown;
    public Text txtValueBetRed;
    public Text txtValueBetRedUp;
    public Text txtValueBetRedDown;
    public Text txtValueBetYellow;
    public Text txtValueBetYellowUp;
    public Text txtValueBetYellowDown;
    public Text txtValueBetGreen;
    public Text txtValueBetGreenUp;
    public Text txtValueBetGreenDown;

    public Image imgDumpCart;

    /// <summary>
    /// Bet-type code read by SetBet. The handlers use 0 for both start buttons, 1 for a location
    /// gate, 2 for dump cart, 3 for 50/50 and 4 for finish.
    /// </summary>
    private int _betType;

    /// <summary>
    /// Gate ID sent with a type-1 bet and 0 with every other type. It must match the IDs
    /// UpdateBetGate dispatches on.
    /// </summary>
    private int _locationID;

    /// <summary>
    /// This and the next fields hold the last state given to UpdateBetGate, for UpdateWhenbetFail
    /// to replay. _locationList is null after ResetNewgame.
    /// </summary>
    private long _prizeValue;

    private List<SodoLocation> _locationList = new List<SodoLocation>();

    private int _step;
    private int _bankHalf;
    private int _dumpCart;
    private void Start()
    {
        // Both start buttons send the same type-0 bet. SetBet, not the button, picks the route
        // from SodoManager.Instance.isTrial.
        btnStart.onClick.AddListener(() =>
        {
            _betType = 0;
            _locationID = 0;
            SetBet();
        });

        btnStartTrial.onClick.AddListener(() =>
        {
            _betType = 0;
            _locationID = 0;
            SetBet();
        });

        // Gate IDs are up 1, down 2, red 3, green 4 and yellow 5. A colour's up variant is its ID
        // plus 3 (red 3 becomes red-up 6), and its down variant is its ID plus 6 (red-down 9).
        btnBetUp.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 1;
            SetBet();
        });

        btnBetDown.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 2;
            SetBet();
        });

        btnBetRed.onClick.AddListener(() =>
        {
            _betType = 1;
            // Red
            _locationID = 3;
            SetBet();
        });

        btnBetRedUp.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 6;
            SetBet();
        });

        btnBetRedDown.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 9;
            SetBet();
        });

        btnBetYellow.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 5;
            SetBet();
        });

        btnBetYellowUp.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 8;
            SetBet();
        });

        btnBetYellowDown.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 11;
            SetBet();
        });

        btnBetGreen.onClick.AddListener(() =>
        {
            _betType = 1;
            // Green
            _locationID = 4;
            SetBet();
        });

        btnBetGreenUp.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 7;
            SetBet();
        });

        btnBetGreenDown.onClick.AddListener(() =>
        {
            _betType = 1;
            _locationID = 10;
            SetBet();
        });

        btnFinish.onClick.AddListener(() =>
        {
            _betType = 4;
            _locationID = 0;
            SetBet();
        });

        btn50_50.onClick.AddListener(() =>
        {
            _betType = 3;
            _locationID = 0;
            SetBet();
        });

        btnDumpCart.onClick.AddListener(() =>
        {
            _betType = 2;
            _locationID = 0;
            SetBet();
        });
    }

    /// <summary>
    /// Shows exactly one start button, the real one when isReal is true.
    /// </summary>
    public void ChangeKindPlay(bool isReal)
    {
        btnStart.gameObject.SetActive(isReal);
        btnStartTrial.gameObject.SetActive(!isReal);
    }
    /// <summary>
    /// Each listed location updates the gate with the same ID; if an ID repeats, the later entry
    /// wins. Gates missing from the list keep their previous label and interactable state, which
    /// after SetBet means disabled. Start buttons are not touched here, so they stay hidden after a
    /// bet.
    /// </summary>
    public void UpdateBetGate(List<SodoLocation> locationList, long prizeValue, int step, int bankHalf, int dumpCart, bool isbetFail = false)
    {
        // A failed bet with no cached list, as after ResetNewgame, falls back to a full reset,
        // which brings the start button back.
        if (isbetFail && locationList == null)
        {
            ResetNewgame();
            _dumpCart = 0;
            _prizeValue = 0;
            _bankHalf = 0;
            _step = 0;
            return;
        }
        for (int i = 0; i < locationList.Count; i++)
        {
            if (locationList[i].locationID == 1)
            {
                UpdateGate(btnBetUp, txtValueBetUp, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 2)
            {
                UpdateGate(btnBetDown, txtValueBetDown, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 3)
            {
                UpdateGate(btnBetRed, txtValueBetRed, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 4)
            {
                UpdateGate(btnBetGreen, txtValueBetGreen, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 5)
            {
                UpdateGate(btnBetYellow, txtValueBetYellow, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 6)
            {
                UpdateGate(btnBetRedUp, txtValueBetRedUp, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 7)
            {
                UpdateGate(btnBetGreenUp, txtValueBetGreenUp, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 8)
            {
                UpdateGate(btnBetYellowUp, txtValueBetYellowUp, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 9)
            {
                UpdateGate(btnBetRedDown, txtValueBetRedDown, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 10)
            {
                UpdateGate(btnBetGreenDown, txtValueBetGreenDown, locationList[i], prizeValue);
            }

            if (locationList[i].locationID == 11)
            {
                UpdateGate(btnBetYellowDown, txtValueBetYellowDown, locationList[i], prizeValue);
            }
        }

        // Finish opens only from step 2 on, and 50/50 only when bankHalf is exactly 1.
        btnFinish.interactable = step > 1;

        btn50_50.interactable = bankHalf == 1;

        btnDumpCart.interactable = dumpCart >= 5;

        // The cast forces float division, so dumpCart 3 gives 0.6 rather than 0. Values above 5
        // pass through, so 7 gives 1.4.
        imgDumpCart.GetComponent<IncreaseFillAmout>().StartIncreaseAmout(dumpCart / (float)5);

        _dumpCart = dumpCart;
        _prizeValue = prizeValue;
        _locationList = locationList;
        _bankHalf = bankHalf;
        _step = step;
    }
    /// <summary>
    /// Disabling everything also hides both start buttons. The isTrial checks then reshow only the
    /// one for the current mode.
    /// </summary>
    public void ResetNewgame()
    {
        _locationList = null;
        _prizeValue = 0;
        _step = 0;
        _dumpCart = 0;
        _bankHalf = 0;
        EnableOrDisableAll(false);

        if (SodoManager.Instance.isTrial == true)
        {
            btnStartTrial.gameObject.SetActive(true);
            btnStart.gameObject.SetActive(false);
        }
        if (SodoManager.Instance.isTrial == false)
        {
            btnStartTrial.gameObject.SetActive(false);
            btnStart.gameObject.SetActive(true);
        }

        txtValueBetUp.text = "0";
        txtValueBetDown.text = "0";
        txtValueBetRed.text = "0";
        txtValueBetRedUp.text = "0";
        txtValueBetRedDown.text = "0";
        txtValueBetYellow.text = "0";
        txtValueBetYellowUp.text = "0";
        txtValueBetYellowDown.text = "0";
        txtValueBetGreen.text = "0";
        txtValueBetGreenUp.text = "0";
        txtValueBetGreenDown.text = "0";

        imgDumpCart.GetComponent<IncreaseFillAmout>().StartIncreaseAmout(0);
    }

    /// <summary>
    /// Prize times rate is rounded down before formatting: prize 1001 at rate 1.5 gives 1501.5,
    /// shown as 1501. A zero rate disables the gate but still writes its label.
    /// </summary>
    private void UpdateGate(Button btnGate, Text gateValue, SodoLocation location, long prize)
    {
        if (location.rate == 0)
        {
            btnGate.interactable = false;
        }
        else
        {
            btnGate.interactable = true;
        }
        gateValue.text = Utils.NumberGroup((long)System.Math.Floor(prize * location.rate));
    }

    /// <summary>
    /// Start buttons are shown or hidden together. Callers that want only one visible adjust it
    /// afterwards.
    /// </summary>
    public void EnableOrDisableAll(bool enable)
    {
        btnStart.gameObject.SetActive(enable);
        btnStartTrial.gameObject.SetActive(enable);

        btnBetUp.interactable = enable;
        btnBetDown.interactable = enable;
        btnBetRed.interactable = enable;
        btnBetRedUp.interactable = enable;
        btnBetRedDown.interactable = enable;
        btnBetYellow.interactable = enable;
        btnBetYellowUp.interactable = enable;
        btnBetYellowDown.interactable = enable;
        btnBetGreen.interactable = enable;
        btnBetGreenUp.interactable = enable;
        btnBetGreenDown.interactable = enable;

        btnFinish.interactable = enable;
        btn50_50.interactable = enable;
        btnDumpCart.interactable = enable;
    }

    /// <summary>
    /// With the fail flag set, the gates come back as they were before the bet. If no list is
    /// cached, the game resets instead.
    /// </summary>
    public void UpdateWhenbetFail()
    {
        UpdateBetGate(_locationList, _prizeValue, _step, _bankHalf, _dumpCart, true);
    }

    private void SetBet()
    {
        // Disabling first keeps a second bet from being sent while this one is pending.
        EnableOrDisableAll(false);
        if (SodoManager.Instance.isTrial == false)
        {
            // Success goes to UpdateStepInGame. Failure shows the message and restores the
            // controls from the cached state.
            GameManager.Instance.Connector.SetBet_API(_betType, _locationID, SodoManager.Instance.RoomID, SodoManager.Instance.UpdateStepInGame, (fail) =>
            {
                GameManager.Instance.ShowMessage(fail, 3);
                UpdateWhenbetFail();
            });
        }
        if (SodoManager.Instance.isTrial == true)
        {
            // A trial bet resolves at once, and its result is passed on together with the bet
            // type.
            SodoManager.Instance.UpdateStepInGame(SodoManager.Instance.trialManager.Bet(_betType, _locationID), _betType);
        }
    }

    private void Update()
    {
    }
}

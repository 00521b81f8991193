/*
 * Shows three jackpot amounts for one slot game, one per room. Awake finds the three
 * TextNumberHelper children and seeds them with starting values; while enabled, the element
 * listens to JackpotListManager's static slot-jackpot event and counts each text up to the fund
 * reported for its room. Entries for other games are ignored, and so are entries for rooms other
 * than 1, 2 and 3.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Manager;

public class JackpotElement : MonoBehaviour
{

    //===========Public Variable============
    //ID of Game Slot
    public int GameId;

    //===========Instance Variable===========   

    private TextNumberHelper _txtJackpotValue1, _txtJackpotValue2, _txtJackpotValue3;

    // Use this for initialization
    void Awake()
    {
        Init();
    }


    void OnEnable()
    {
        JackpotListManager.OnGetSlotJackpotSuccess += OnGetSlotJackpotSuccess;
    }

    void OnDisable()
    {
        JackpotListManager.OnGetSlotJackpotSuccess -= OnGetSlotJackpotSuccess;
    }

    public void Init()
    {

        // The child names must match exactly; a missing child makes Init fail before any value is
        // set.
        _txtJackpotValue1 = transform.FindChild("TxtJackpot1").GetComponent<TextNumberHelper>();
        _txtJackpotValue2 = transform.FindChild("TxtJackpot2").GetComponent<TextNumberHelper>();
        _txtJackpotValue3 = transform.FindChild("TxtJackpot3").GetComponent<TextNumberHelper>();

        _txtJackpotValue1.SetCurNum(500000);
        _txtJackpotValue2.SetCurNum(5000000);
        _txtJackpotValue3.SetCurNum(50000000);
    }

    // calback lay thong tin jackpot thành công
    private void OnGetSlotJackpotSuccess(List<SlotJackpotModel> jackpots)
    {
        // Every listening element receives the full list and keeps only the entries whose GameID
        // equals its own GameId.
        foreach (var t in jackpots.Where(t => GameId == t.GameID))
        {
            if (t.RoomID == 1)
            {
                _txtJackpotValue1.StartIncreaseTo(t.JackpotFund, 10);
            }
            else if (t.RoomID == 2)
            {
                _txtJackpotValue2.StartIncreaseTo(t.JackpotFund, 10);
            }
            else if (t.RoomID == 3)
            {
                _txtJackpotValue3.StartIncreaseTo(t.JackpotFund, 10);
            }

        }
    }

    public void SetJackpotValue(long value)
    {
        // Only the first text (room 1) is touched; rooms 2 and 3 keep their current values.
        _txtJackpotValue1.StartIncreaseTo(value);
    }

    public void Reset()
    {
        // Like SetJackpotValue, this resets only the room-1 text.
        _txtJackpotValue1.SetToNull();
    }
}

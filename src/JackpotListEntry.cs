/*
 * Shows one jackpot value for the game in GameId. It updates from JackpotListManager's static
 * event while the object is enabled, or directly through SetJackpotValue.
 */
using System.Collections.Generic;
using Assets;
using UnityEngine;
using UnityEngine.UI;

public class JackpotListEntry : MonoBehaviour {
    public int GameId;
    private TextNumberHelper _txtJackpot;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps inactive entries off the static event.
    /// </summary>
    private void OnEnable()
    {
        JackpotListManager.OnGetJackpotSuccess += OnGetJackpotSuccess;
    }

    private void OnDisable()
    {
        JackpotListManager.OnGetJackpotSuccess -= OnGetJackpotSuccess;
    }
    public void Init()
    {
        _txtJackpot = transform.FindChild("TxtJackpot").GetComponent<TextNumberHelper>();
    }

    /// <summary>
    /// Only models matching both GameId and the event's room update the text, animated with 5 as
    /// the second argument.
    /// </summary>
    private void OnGetJackpotSuccess(List<SlotJackpotModel> jackpots, int room)
    {
        foreach (var jackpotModel in jackpots)
        {
            if (GameId == jackpotModel.GameID && jackpotModel.RoomID == room)
            {
                _txtJackpot.StartIncreaseTo(jackpotModel.JackpotFund, 5);
            }
        }
    }

    public void SetJackpotValue(long value)
    {
        _txtJackpot.StartIncreaseTo(value);
    }

    public void Reset()
    {
        _txtJackpot.SetToNull();
    }
}

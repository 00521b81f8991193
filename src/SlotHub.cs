/*
 * Works as a client proxy for a SignalR hub. Each public method sends one named server call with
 * its arguments through the base hub's Call, and connection events are passed on to the
 * GameManager singleton. Most calls pass an empty callback, so their results are dropped; only the
 * four-argument PlayNow reads a return value, turning it into a bool through ConvertReturn.
 * Several methods choose a "...Multi" server method when merchantId is nonzero and the plain one
 * when it is zero, adding merchantId as the last argument. No state is kept between calls.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR;
using UnityEngine;
using DraleTiaPlugin;
using DraleTiaPlugin.Hubs;
using System;
using BestHTTP.SignalR.Messages;
using DG.Tweening;

public class SlotHub : BaseHub
{
    /// <summary>
    /// Uses "gameHub" as the default hub name; the other constructor points the same calls at a
    /// different hub.
    /// </summary>
    public SlotHub() : base("gameHub")
    {

    }

    public SlotHub(string hubName) : base(hubName)
    {

    }

    public override void OnStateChanged(ConnectionStates oldState, ConnectionStates newState)
    {
        Debug.Log(Name + string.Format(" State Changed: {0} --> {1}", oldState, newState));

        // Handles a close that did not come from a live connection, for example Connecting to
        // Closed after a failed start, by hiding loading and reporting the game as closed. A
        // Connected to Closed change does neither here.
        if (newState == ConnectionStates.Closed && oldState != ConnectionStates.Connected)
        {
            GameManager.Instance.HideLoading();
            GameManager.Instance.OnGameClosed();
        }
    }

    public override void OnReconnecting()
    {
        GameManager.Instance.OnGameReconnecting();
    }

    public override void OnReconnected()
    {
        GameManager.Instance.OnGameReconnected();
    }

    /// <summary>
    /// Utils.MappingMessage turns the server's code, parameters and content into display text,
    /// which is shown for timeOut (three by default). Loading is hidden before the message is
    /// shown.
    /// </summary>
    public override void OnMessageServer(MessageObj messageObj, int timeOut = 3)
    {
        GameManager.Instance.HideLoading();
        GameManager.Instance.ShowMessage(Utils.MappingMessage(messageObj.Code, messageObj.Prms, messageObj.Content), timeOut);
    }

    /// <summary>
    /// Sends PlayNow with no arguments and drops the result, unlike the overload below.
    /// </summary>
    public void PlayNow()
    {
        base.Call("PlayNow", (hub, originalMessage, result) =>
        {

        });
    }

    public void PlayNow(int moneyType, int roomId, bool isPlayTry, Action<bool> callback)
    {
        Call("PlayNow", (hub, originalMessage, result) =>
        {
            // Passes the server's return value to the callback as a bool; a null return reaches it
            // as false through ConvertReturn's default.
            callback(ConvertReturn<bool>(result.ReturnValue));
        }, moneyType, roomId, isPlayTry);
    }

    public void LeaveGame()
    {
        Call("LeaveGame", (hub, originalMessage, result) =>
        {

        });
    }

    public void ChangeMoneyType(int moneyType)
    {
        Call("ChangeMoneyType", (hub, originalMessage, result) =>
        {

        }, moneyType);
    }

    public void GetJackpot(int moneyType, int roomID)
    {
        Debug.Log("GetJackpot");
        Call("GetJackpot", (hub, originalMessage, result) =>
        {

        }, moneyType, roomID);
    }

    public void GetSlotAccountInfo(int moneyType)
    {
        Debug.Log("GetSlotAccountInfo");
        Call("GetSlotAccountInfo", (hub, originalMessage, result) =>
        {

        }, moneyType);
    }

    public void Spin(int lines, int moneyType, long betvalue, long merchantId)
    {
        // A zero merchantId sends Spin with three arguments; any other value sends SpinMulti with
        // merchantId appended, so merchantId 7 sends SpinMulti(lines, moneyType, betvalue, 7).
        if( merchantId == 0 )
        {
            Call("Spin", (hub, originalMessage, result) =>
            {

            }, lines, moneyType, betvalue);
        }
        else
        {
            Call("SpinMulti", (hub, originalMessage, result) =>
            {

            }, lines, moneyType, betvalue, merchantId);
        }
    }

    /// <summary>
    /// Routes the same way as above, but lines travels as one string in place of separate line,
    /// money type and bet values.
    /// </summary>
    public void Spin(string lines, long merchantId)
    {
        if( merchantId == 0 )
        {
            Call("Spin", (hub, originalMessage, result) =>
            {

            }, lines);
        }
        else
        {
            Call("SpinMulti", (hub, originalMessage, result) =>
            {

            }, lines, merchantId);
        }
    }

    public void SetAutoSpin(bool isAutoSpin, int totalAutoSpins, int lines, int moneyType, long betValue)
    {
        Debug.Log("SetAutoSpin: " + isAutoSpin);
        Call("SetAutoSpin", (hub, originalMessage, result) =>
        {

        }, isAutoSpin, totalAutoSpins, lines, moneyType, betValue);
    }

    /// <summary>
    /// Sends only the flag and the lines string, with no spin count, money type or bet value.
    /// </summary>
    public void SetAutoSpin(bool isAutoSpin, string lines)
    {
        Debug.Log("SetAutoSpin");
        Call("SetAutoSpin", (hub, originalMessage, result) =>
        {

        }, isAutoSpin, lines);
    }

    /// <summary>
    /// Calls the server method named UnregisterAutoSpin, which differs from this method's own name.
    /// </summary>
    public void UnRegisterAuto()
    {
        Call("UnregisterAutoSpin", (hub, originalMessage, result) =>
        {

        });
    }

    public void SpinForTicket(int roomId, long merchantId)
    {
        if( merchantId == 0 )
        {
            Call("SpinForTicket", (hub, originalMessage, result) =>
            {

            }, roomId);
        }
        else
        {
            Call("SpinForTicketMulti", (hub, originalMessage, result) =>
            {

            }, roomId, merchantId);
        }
    }

    public void SpinTicket(long merchantId)
    {
        if( merchantId == 0 )
        {
            Call("SpinTicket", (hub, originalMessage, result) =>
            {

            });
        }
        else
        {
            Call("SpinTicketMulti", (hub, originalMessage, result) =>
            {

            }, merchantId);
        }
    }

    public void GetX2Game()
    {
        Debug.Log("GetX2Game");
        Call("GetX2Game", (hub, originalMessage, result) =>
        {

        });
    }

    /// <summary>
    /// Routes by merchantId like Spin: PlayX2Game(itemID) for zero, PlayX2GameMulti(itemID,
    /// merchantId) otherwise.
    /// </summary>
    public void PlayX2Game(int itemID, long merchantId)
    {
        Debug.Log("PlayX2Game");
        if( merchantId == 0 )
        {
            Call("PlayX2Game", (hub, originalMessage, result) =>
            {

            }, itemID);
        }
        else
        {
            Call("PlayX2GameMulti", (hub, originalMessage, result) =>
            {

            }, itemID, merchantId);
        }
    }

    public void StopX2Game()
    {
        Debug.Log("StopX2Game");
        Call("StopX2Game", (hub, originalMessage, result) =>
        {

        });
    }

    public void GetBonusGame()
    {
        Call("GetBonusGame", (hub, originalMessage, result) =>
        {

        });
    }

    public void PlayBonusGame(int itemID)
    {
        Call("PlayBonusGame", (hub, originalMessage, result) =>
        {

        }, itemID);
    }

    public void PlayBonusGameAll()
    {
        Call("PlayBonusGameAll", (hub, originalMessage, result) =>
        {

        });
    }

    public void GetAccountTicketBalance()
    {
        Call("GetAccountTicketBalance", (hub, originalMessage, result) =>
        {

        });
    }

    public void GetAccumulateGame()
    {
        Call("GetAccumulateGame", (hub, originalMessage, result) =>
        {

        });
    }

    /// <summary>
    /// A hub method's return value as T (the SignalR stand-in hands it on as a JSON token).
    /// </summary>
    private static T ConvertReturn<T>(object value)
    {
        // A null return value yields default(T), for example false when T is bool.
        if (value == null)
        {
            return default(T);
        }
        // A value that is already a JToken is converted directly; anything else is first turned
        // into one by FromObject, so ToObject<T> handles both the same way.
        var token = value as Newtonsoft.Json.Linq.JToken ?? Newtonsoft.Json.Linq.JToken.FromObject(value);
        return token.ToObject<T>();
    }
}

/*
 * Routes Sodo step replies into the scene's parts. UpdateStepInGame stores the latest reply in
 * _data. MappingDataWhenStartGame and MappingDataStepInGame read it to refresh the balance, the
 * prize and the bet gates. EndGame and ChangeKindPlay clear it. In trial mode the balance comes
 * from trialManager; otherwise it comes from GameManager's account, which each non-failing reply
 * updates.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.SoDo;
using UnityEngine;

/// <summary>
/// The Sodo scene's root: it holds the room and the real or trial mode, and hands each step's reply to the
/// bet gates, the carts, the number strip and the balance.
/// </summary>
public class SodoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other parts such as SodoXeManager can read it only after this object has
    /// woken. A second SodoManager would replace it.
    /// </summary>
    public static SodoManager Instance;

    public SodoBetManager betManager;
    public SodoMoveXeManager moveXeManager;
    public SodoNumbersData numbersData;
    public SodoTrialManager trialManager;
    public TextNumberHelper txtBalance;
    public TextNumberHelper txtPrize;
    public List<Sprite> lsSpriteNumber = new List<Sprite>();

    public bool isTrial;
    public int RoomID = 1;

    private SodoStepBetData _data;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        betManager.ResetNewgame();
        MappingDataWhenStartGame();
    }

    public void ChangeKindPlay(bool isReal)
    {
        // Going to trial resets the trial balance and game each time; going to real leaves the
        // trial state as it was.
        isTrial = !isReal;
        if (isTrial)
            trialManager.InitNewGame();
        _data = null;
        numbersData.Reset();
        betManager.ResetNewgame();
        MappingDataWhenStartGame();
    }

    /// <summary>
    /// A reply of a step: 0 start, 1 gate pick (step 0 back means the pick lost), 2 dump cart, 3 half the
    /// prize banked, 4 finish.
    /// </summary>
    public void UpdateStepInGame(SodoStepBetData data, int betType)
    {
        // A negative status returns before _data or the balance change, so the previous step stays
        // on screen.
        if (data.responseStatus < 0)
        {
            ShowMessage("Đặt cược không thành công", 3);
            betManager.UpdateWhenbetFail();
            return;
        }
        _data = data;
        if (!isTrial)
            GameManager.Instance.AccountInfo.NormelorBalance = data.balance;

        if (betType == 0 || betType == 1)
        {
            // A start clears the number strip before the first draw is added.
            if (betType == 0)
                numbersData.Reset();
            numbersData.AddNumber(data.number);
            // The second argument is true only when a pick came back at step 0, meaning the pick
            // lost.
            moveXeManager.StartMoveXeInStepgame(data, betType == 1 && data.step == 0);
        }
        else if (betType == 2)
        {
            numbersData.AddNumber(data.number);
            moveXeManager.StartDumpCart(data.number);
            moveXeManager.CheckDoThung();
        }
        else if (betType == 3)
        {
            MappingDataWhenStartGame();
            // Banking half refreshes the texts, then the gates from the stored reply, with isFail
            // false.
            MappingDataStepInGame(false);
        }
        else
        {
            // Every other betType, including 4, only runs the cart's end coroutine here.
            StartCoroutine(moveXeManager.EndGame());
        }
    }

    public void MappingDataWhenStartGame()
    {
        txtBalance.SetTo(isTrial ? trialManager.balance : GameManager.Instance.AccountInfo.NormelorBalance);
        // With no reply held, the prize shows 0.
        txtPrize.SetTo(_data == null ? 0 : _data.prizeValue);
    }

    public void MappingDataStepInGame(bool isFail)
    {
        // No reply, or step 0, means no game is running, so the gates are reset instead of
        // updated.
        if (_data == null || _data.step == 0)
            betManager.ResetNewgame();
        else
            betManager.UpdateBetGate(_data.locationList, _data.prizeValue, _data.step, _data.bankHalf, _data.dumpCart, isFail);
    }

    public void ShowMessage(string message, float time)
    {
        GameManager.Instance.ShowMessage(message, time);
    }

    public void EndGame()
    {
        // The prize message is built before _data is cleared, since the prize is read from it.
        if (_data != null && _data.prizeValue > 0)
            ShowMessage("Bạn nhận được " + Utils.NumberGroup(_data.prizeValue) + " Normelor", 5);
        _data = null;
        moveXeManager.StartEndGame();
        numbersData.Reset();
        betManager.ResetNewgame();
        MappingDataWhenStartGame();
    }
}

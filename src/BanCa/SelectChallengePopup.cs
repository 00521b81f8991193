/*
 * A battle-room picker. The labels show the bets from battleBetArray. ClickPlay needs two taps:
 * the first tap on a new button only moves the highlight held in ScaleBtnBattle.checkPoint, and a
 * second tap on the same button joins. In bundle builds, the first click loads two asset sets, and
 * OnLoadSucess calls ClickPlay again once both have reported. saveValueTest and value keep the
 * last joined room so ReconectBattle can rejoin it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BanCa
{
public class SelectChallengePopup : MonoBehaviour {

    public Text[] lbValue;
    public BATTLE_ROOM_TYPE saveValueTest;
    public InputField roomIdInput; 
    private long value;
	private ScaleBtnBattle scaleBtnChalleng;
    bool isLoadEffectAndFishSuccess;
    bool isLoadInGameSuccess;
    int valueSelect;
	// Use this for initialization
	void Start () {
        // lbValue must not be longer than battleBetArray, because both are indexed by i.
        for (int i = 0; i < lbValue.Length; i++)
        {
            lbValue[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.battleBetArray[i]);
        }
		scaleBtnChalleng = gameObject.GetComponent<ScaleBtnBattle> ();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < lbValue.Length; i++)
        {
            lbValue[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.battleBetArray[i]);
        }
        // Each Show resets the remembered bet to the first tier.
        value = Config.GetInstance().configSetting.battleBetArray[0];
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ClickPlay(int roomValue)
    {
        AudioManager.getInst().PlayClickAudio();
        // Play proceeds at once outside bundle builds; inside them, only after both loaders have
        // reported success.
        if (Config.isBuildBundle != true || (Config.isBuildBundle && isLoadInGameSuccess && isLoadEffectAndFishSuccess))
        {
            // Example: checkPoint is 0 and the player taps 2, so only the highlight moves. Tapping
            // 2 again joins TYPE_3 with the bet battleBetArray[2].
            if (roomValue != scaleBtnChalleng.checkPoint)
            {
                scaleBtnChalleng.ClickBtn();
                scaleBtnChalleng.checkPoint = roomValue;
                scaleBtnChalleng.PlayCheckPoint();
            }
            else
            {
                if (!AppUtils.CheckFunction(GetFunctionByIndex(roomValue)))
                {
                    return;
                }
                var battleType = GetBattleTypeRoomByIndex(roomValue);
                saveValueTest = battleType;
                // The join mode is fixed at 2 and 4 for every tier; only the room type changes.
                ModeController.instance.JoinRoomBattle((int)battleType, 2, 4);
                ScreenManager.getInst().ShowLoadingScreen(QuitGame, "");
                value = Config.GetInstance().configSetting.battleBetArray[roomValue];
                ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(value);
            }
        }
        else
        {
            // Both flags are cleared before the loads start, so an earlier success can't trigger a
            // join.
            valueSelect = roomValue;
            isLoadEffectAndFishSuccess = false;
            isLoadInGameSuccess = false;
            ScreenManager.getInst().menuPanel.loadEffectAndFish.StartLoad(LoadEffectAndFishSuccess);
            ScreenManager.getInst().menuPanel.loadInGame.StartLoad(LoadInGameSuccess);
        }
    }

	/// <summary>
	/// Each loader sets its own flag and calls OnLoadSucess; the join waits for both, whichever
	/// finishes last.
	/// </summary>
	public void LoadEffectAndFishSuccess()
	{
        isLoadEffectAndFishSuccess = true;
		OnLoadSucess();
	}

    public void FastJoinRoom(){
        // Convert.ToInt32 throws on empty or non-numeric text, and then the input is not cleared.
        int id = Convert.ToInt32(roomIdInput.text);
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data[(byte)1] = id;
        SendRequest.getInst().MST_Client_Fast_Join_Board(data);
        roomIdInput.text = string.Empty;
    }
    public void LoadInGameSuccess()
	{
        isLoadInGameSuccess = true;
		OnLoadSucess();
	}

	public void OnLoadSucess()
	{
		if(isLoadInGameSuccess && isLoadEffectAndFishSuccess)
		{
			// The repeated call still goes through the two-tap check, so it joins only if
			// valueSelect already equals checkPoint.
			ClickPlay(valueSelect);
		}
	}

	public void ReconectBattle(){
		// Nothing is rejoined until a room type has been saved by a successful second tap.
		if(saveValueTest != BATTLE_ROOM_TYPE.NONE ){
			ModeController.instance.JoinRoomBattle((int) saveValueTest, 2, 4);
			ScreenManager.getInst().ShowLoadingScreen(QuitGame, "");
			ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(value);
		}
	}

	/// <summary>
	/// Indexes 0 to 4 map to the five battle-room functions; any other index gives NONE.
	/// </summary>
	FUNCTION_NAME GetFunctionByIndex(int index){
		FUNCTION_NAME functionName = FUNCTION_NAME.NONE;
		switch(index){
		case 0:
			functionName = FUNCTION_NAME.BATTLE_ROOM_1;
			break;
		case 1:
			functionName = FUNCTION_NAME.BATTLE_ROOM_2;
			break;
		case 2:
			functionName = FUNCTION_NAME.BATTLE_ROOM_3;
			break;
		case 3:
			functionName = FUNCTION_NAME.BATTLE_ROOM_4;
			break;
		case 4:
			functionName = FUNCTION_NAME.BATTLE_ROOM_5;
			break;
		default :
			functionName = FUNCTION_NAME.NONE;
			break;
		}
		return functionName;
	}

	public void QuitGame(){
		PhotonServer.Instance.Disconnect();
        ScreenManager.getInst().HideAllPopup();
        ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NONE);
	}
    /// <summary>
    /// Unlike GetFunctionByIndex, an index outside 0 to 4 falls back to TYPE_6, not NONE.
    /// </summary>
    BATTLE_ROOM_TYPE GetBattleTypeRoomByIndex (int index)
    {
        BATTLE_ROOM_TYPE roomType = BATTLE_ROOM_TYPE.NONE;
        switch (index)
        {
            case 0:
                roomType = BATTLE_ROOM_TYPE.TYPE_1;
                break;
            case 1:
                roomType = BATTLE_ROOM_TYPE.TYPE_2;
                break;
            case 2:
                roomType = BATTLE_ROOM_TYPE.TYPE_3;
                break;
            case 3:
                roomType = BATTLE_ROOM_TYPE.TYPE_4;
                break;
            case 4:
                roomType = BATTLE_ROOM_TYPE.TYPE_5;
                break;
            default:
                roomType = BATTLE_ROOM_TYPE.TYPE_6;
                break;
        }
        return roomType;
    }
}
}

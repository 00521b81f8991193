/*
 * A normal-room picker. Labels show baseMoneyArray and jackpot totals. While the popup is enabled,
 * it polls the jackpot list: each reply updates the labels and schedules the next request five
 * seconds later. pollGeneration lets replies to requests sent before the last enable be dropped. A
 * chosen index maps to a TYPE_ROOM, which is checked against the function lock and joined through
 * OnJoinRoom, either directly or after the bundle loaders finish. saveValueTestNormal keeps the
 * type for ReconnectNormalGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

namespace BanCa
{
public class SellectNomalRoomPopup : MonoBehaviour
{
    public Text[] roomValueText;
    public Text[] jackpotValueText;
    private int roomValue;
    public TYPE_ROOM saveValueTestNormal;
    public InputField roomIdInput; 
    bool isLoadEffectAndFishSuccess;
    bool isLoadInGameSuccess;
    int indexSelect;
    int pollGeneration;


    private void Start()
    {
        // Without loaded settings the labels are left as they are, since baseMoneyArray can't be
        // read.
        if (Config.GetInstance().configSetting == null)
        {
            return;
        }
        for (int i = 0; i < roomValueText.Length; i++)
        {
            roomValueText[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.baseMoneyArray[i]);
        }
    }

    public void UpdateJackpotValue(int[] idArray, long[] valueArray)
    {
        for(int i =0; i < idArray.Length; i++)
        {
            // Jackpot ids start at 1, so id 1 updates jackpotValueText[0]. valueArray must be at
            // least as long as idArray.
            jackpotValueText[idArray[i] - 1].transform.GetComponent<TextNumberUpHelper>().IncreaseTo(valueArray[i]);
        }
    }

    private void OnEnable()
    {
        // Each OnEnable starts one poll chain and OnDisable stops it. A reply to a request sent
        // before the last enable is dropped, so re-enabling does not stack loops.
        pollGeneration++;
        StartCoroutine(ProgressGetJackpotInfo()); 
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator ProgressGetJackpotInfo()
    {
        yield return new WaitForSeconds(5.0f);
        // The generation is read after the wait. If the popup is disabled during the wait,
        // OnDisable stops the coroutine and no request is sent.
        int generation = pollGeneration;
        BDontDestroySingleton<GameManager>.Instance.Connector.GetListJackpot(responseData =>
        {
            if (generation == pollGeneration)
            {
                CallBackListJackpotInfo(responseData);
            }
        });
    }

    public void FastJoinRoom(){
        int id = Convert.ToInt32(roomIdInput.text);
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data[(byte)1] = id;
        SendRequest.getInst().MST_Client_Fast_Join_Board(data);
        roomIdInput.text = string.Empty;
    }
    void CallBackListJackpotInfo(ResponseData responseData)
    {
        // On an error reply the method returns before scheduling again, so polling stops until the
        // next OnEnable.
        if (!AppUtils.CheckErrorFromServerAPI(responseData))
        {
            return;
        }
        List<JackPotModel> jackpotList = null;
        jackpotList = JsonConvert.DeserializeObject<List<JackPotModel>>(responseData.data);
        for(int i = 0; i < jackpotList.Count; i++)
        {
            // GameRoomID also starts at 1. For example, a room with GameRoomID 3 updates
            // jackpotValueText[2].
            jackpotValueText[jackpotList[i].GameRoomID - 1].GetComponent<TextNumberUpHelper>().IncreaseTo(jackpotList[i].JackpotFund);
        }
        // StartCoroutine can't run on an inactive object, so the chain restarts only while the
        // popup is active.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ProgressGetJackpotInfo());
        }
    }

    public void Show()
    {
        if (Config.GetInstance().configSetting == null)
        {
            return;
        }
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        // The join-normal-game request is sent with an empty payload each time the popup opens.
        SendRequest.getInst().MST_Client_Join_Normal_Game(data);
        for (int i = 0; i < roomValueText.Length; i++)
        {
            roomValueText[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.baseMoneyArray[i]);
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ClickPlay(int i)
    {
        AudioManager.getInst().PlayClickAudio();
        if (Config.isBuildBundle != true)
        {
            // The room type is saved before the lock check, so it stays saved even when the check
            // fails.
            saveValueTestNormal = GetTypeRoomByIndex(i);
            if (!AppUtils.CheckFunction(GetFunctionByIndex(i)))
            {
                return;
            }
            OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)GetTypeRoomByIndex(i));
        }
        else
        {
            indexSelect = i;
            isLoadEffectAndFishSuccess = false;
            isLoadInGameSuccess = false;
            ScreenManager.getInst().menuPanel.loadEffectAndFish.StartLoad(LoadEffectAndFishSuccess);
            ScreenManager.getInst().menuPanel.loadInGame.StartLoad(LoadInGameSuccess);
        }
    }

    public void LoadEffectAndFishSuccess()
    {
        isLoadEffectAndFishSuccess = true;
        OnLoadSucess();
    }
    public void LoadInGameSuccess()
    {
        isLoadInGameSuccess = true;
        OnLoadSucess();
    }

    public void OnLoadSucess()
    {
        if (isLoadInGameSuccess && isLoadEffectAndFishSuccess)
        {
            // This joins directly rather than calling ClickPlay again, which would restart the
            // loads.
            saveValueTestNormal = GetTypeRoomByIndex(indexSelect);
            if (!AppUtils.CheckFunction(GetFunctionByIndex(indexSelect)))
            {
                return;
            }
            OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)GetTypeRoomByIndex(indexSelect));
        }
    }

	public void ReconnectNormalGame(){
		if(saveValueTestNormal != TYPE_ROOM.NONE){
            OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)saveValueTestNormal);
		}
	}

	/// <summary>
	/// Only indexes 0 to 2 have a function; any other index returns NONE.
	/// </summary>
	FUNCTION_NAME GetFunctionByIndex(int index){
		FUNCTION_NAME functionName = FUNCTION_NAME.NONE;
		switch(index){
		case 0:
			functionName = FUNCTION_NAME.NORMAL_ROOM_1;
			break;
		case 1:
			functionName = FUNCTION_NAME.NORMAL_ROOM_2;
			break;
		case 2:
			functionName = FUNCTION_NAME.NORMAL_ROOM_3;
			break;
		}
		return functionName;
	}

    /// <summary>
    /// Order: hide the popup, show a loading screen that quits through QuitGame, switch to the
    /// in-game screen, then send the join request.
    /// </summary>
    public void OnJoinRoom(long value ,GAME_TYPE gameType, int levelRoom)
	{
			Hide ();
			ScreenManager.getInst().ShowLoadingScreen(QuitGame,"");
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.IN_GAME_SCREEN, LOBBY_TYPE.NONE);
			ModeController.instance.JoinRoomNormal (0, (int) gameType, (int) levelRoom);
	}

	public void QuitGame(){
        PhotonServer.Instance.Disconnect();
        ScreenManager.getInst().HideAllPopup();
        ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NONE);
	}

	/// <summary>
	/// An index outside 0 to 2 gives NONE, which ReconnectNormalGame treats as no room to rejoin.
	/// </summary>
	TYPE_ROOM GetTypeRoomByIndex(int index)
        {
        TYPE_ROOM typeRoom = TYPE_ROOM.NONE;
        switch (index)
        {
            case 0:
                typeRoom = TYPE_ROOM.NGU_SI;
                break;
            case 1:
                typeRoom = TYPE_ROOM.NGU_TUONG;
                break;
            case 2:
                typeRoom = TYPE_ROOM.NGU_THAN;
                break;
        }
        return typeRoom;
    }
}
}

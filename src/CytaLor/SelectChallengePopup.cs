/*
 * Lets the player choose a battle stake room and join it. ClickPlay works in two taps through
 * ScaleBtnBattle: a tap on a room other than the current checkpoint only moves the highlight, and
 * a tap on the highlighted room checks that its function is open and joins. In bundle builds the
 * first tap starts two loads instead, and their success callbacks replay ClickPlay once both are
 * done. The last joined type and stake are kept for ReconectBattle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CytaLor
{
    public class SelectChallengePopup : MonoBehaviour
    {
        /// <summary>
        /// Label i shows battleBetArray[i], so the array needs at least as many entries as there
        /// are labels.
        /// </summary>
        public Text[] lbValue;
        /// <summary>
        /// NONE until a room is joined; ReconectBattle does nothing while it stays NONE.
        /// </summary>
        public BATTLE_ROOM_TYPE saveValueTest = BATTLE_ROOM_TYPE.NONE;
        public InputField roomIdInput;
        long value;
        ScaleBtnBattle scaleBtnChalleng;

        bool isLoadEffectAndFishSuccess = false;
        bool isLoadInGameSuccess = false;
        int valueSelect = 0;
        void Start()
        {
            for (int i = 0; i < lbValue.Length; i++)
            {
                lbValue[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.battleBetArray[i]);
            }
            scaleBtnChalleng = this.gameObject.GetComponent<ScaleBtnBattle>();
        }
        public void Show()
        {
            this.gameObject.SetActive(true);
            for (int i = 0; i < lbValue.Length; i++)
            {
                lbValue[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.battleBetArray[i]);
            }
            // value starts at the first stake here, and ClickPlay sets it to the joined room's
            // stake.
            value = Config.GetInstance().configSetting.battleBetArray[0];
        }
        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public void ClickPlay(int roomValue)
        {
            AudioManager.getInst().PlayClickAudio();
            // Both load flags are reset only in the else branch, so once they are true, later taps
            // in a bundle build skip loading.
            if (!Config.isBuildBundle || (Config.isBuildBundle && isLoadInGameSuccess && isLoadEffectAndFishSuccess))
            {
                // With the checkpoint at 0, a tap on room 2 moves the highlight to 2; a second tap
                // on room 2 joins.
                if (roomValue == scaleBtnChalleng.checkPoint)
                {
                    if (!AppUtils.CheckFunction(GetFunctionByIndex(roomValue)))
                    {
                        return;
                    }
                    BATTLE_ROOM_TYPE type = GetBattleTypeRoomByIndex(roomValue);
                    saveValueTest = type;
                    // value is the stake shown in the waiting panel and reused by ReconectBattle.
                    value = Config.GetInstance().configSetting.battleBetArray[roomValue];
                    ModeController.instance.JoinRoomBattle((int)type, 2, 4);
                    // The loading screen gets QuitGame as its callback, which disconnects and
                    // returns to the menu.
                    ScreenManager.getInst().ShowLoadingScreen(QuitGame);
                    ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(value) + "";
                }
                else
                {
                    scaleBtnChalleng.ClickBtn();
                    scaleBtnChalleng.checkPoint = roomValue;
                    scaleBtnChalleng.PlayCheckPoint();
                }
            }
            else
            {
                // The room is remembered so OnLoadSucess can replay the tap; the replay still
                // passes the checkpoint test, so it joins only when that room is already
                // highlighted.
                valueSelect = roomValue;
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
        public void FastJoinRoom()
        {
            // The input text must parse as a whole number to be sent as the room id.
            int roomIdValue = System.Convert.ToInt32(roomIdInput.text);
            var sendData = new Dictionary<byte, object>();
            sendData[1] = roomIdValue;
            SendRequest.getInst().MST_Client_Fast_Join_Board(sendData);
            roomIdInput.text = string.Empty;
        }
        public void LoadInGameSuccess()
        {
            isLoadInGameSuccess = true;
            OnLoadSucess();
        }
        /// <summary>
        /// Called by each load callback; it acts only on the call that finds both flags set,
        /// whichever load finishes last.
        /// </summary>
        public void OnLoadSucess()
        {
            if (isLoadInGameSuccess && isLoadEffectAndFishSuccess)
            {
                ClickPlay(valueSelect);
            }
        }

        /// <summary>
        /// Rejoins with the saved type and stake without a function check.
        /// </summary>
        public void ReconectBattle()
        {
            if (saveValueTest != BATTLE_ROOM_TYPE.NONE)
            {
                ModeController.instance.JoinRoomBattle((int)saveValueTest, 2, 4);
                ScreenManager.getInst().ShowLoadingScreen(QuitGame);
                ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(value) + "";
            }
        }

        /// <summary>
        /// Indexes 0 to 4 map to the five battle room functions; any other index gives NONE.
        /// </summary>
        private FUNCTION_NAME GetFunctionByIndex(int index)
        {
            FUNCTION_NAME functionName = FUNCTION_NAME.NONE;
            switch (index)
            {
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
                default:
                    functionName = FUNCTION_NAME.NONE;
                    break;
            }
            return functionName;
        }

        public void QuitGame()
        {
            PhotonServer.Instance.Disconnect();
            ScreenManager.getInst().HideAllPopup();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
        }

        /// <summary>
        /// Indexes 0 to 4 give TYPE_1 to TYPE_5; any other index, such as 7, falls to TYPE_6 rather
        /// than NONE.
        /// </summary>
        private BATTLE_ROOM_TYPE GetBattleTypeRoomByIndex(int index)
        {
            BATTLE_ROOM_TYPE typeRoom = BATTLE_ROOM_TYPE.NONE;
            switch (index)
            {
                case 0:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_1;
                    break;
                case 1:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_2;
                    break;
                case 2:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_3;
                    break;
                case 3:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_4;
                    break;
                case 4:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_5;
                    break;
                default:
                    typeRoom = BATTLE_ROOM_TYPE.TYPE_6;
                    break;
            }
            return typeRoom;
        }
    }
}

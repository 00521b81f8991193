/*
 * Shows the three normal rooms with their base stakes and live jackpot values and joins the chosen
 * room. While the popup is active it polls the jackpot list: each enable starts a coroutine that
 * waits 5 seconds and requests the list, and each successful response updates the labels and
 * starts the next wait. A generation counter bumped on every enable drops responses from a poll
 * started before the latest enable, so a disable and re-enable does not leave two poll chains
 * running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CytaLor
{
    public class SellectNomalRoomPopup : MonoBehaviour
    {
        #region Public Properties
        public Text[] roomValueText;
        public Text[] jackpotValueText;
        int roomValue;
        public TYPE_ROOM saveValueTestNormal = TYPE_ROOM.NONE;
        #endregion

        public InputField roomIdInput;

        bool isLoadEffectAndFishSuccess = false;
        bool isLoadInGameSuccess = false;
        int indexSelect = 0;
        /// <summary>
        /// Incremented on each OnEnable and compared inside the callback set up in
        /// ProgressGetJackpotInfo.
        /// </summary>
        int pollGeneration;
        #region Start Method
        void Start()
        {

            if (Config.GetInstance().configSetting == null)
            {
                return;
            }
            for (int i = 0; i < roomValueText.Length; i++)
            {
                roomValueText[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.baseMoneyArray[i]); ;
            }
        }

        /// <summary>
        /// Ids are 1-based room ids: id 2 updates jackpotValueText[1]. The label counts up through
        /// TextNumberUpHelper instead of being set directly.
        /// </summary>
        public void UpdateJackpotValue(int[] idArray, long[] valueArray)
        {
            for (int i = 0; i < idArray.Length; i++)
            {
                jackpotValueText[idArray[i] - 1].transform.GetComponent<TextNumberUpHelper>().IncreaseTo(valueArray[i]);
            }
        }

        void OnEnable()
        {
            pollGeneration++;
            StartCoroutine(ProgressGetJackpotInfo());
        }

        void OnDisable()
        {
            // Stops a pending 5-second wait; a request already sent still answers, and the
            // generation check handles that answer.
            StopAllCoroutines();
        }

        IEnumerator ProgressGetJackpotInfo()
        {
            yield return new  WaitForSeconds(5f);
            // Read after the wait, at request time, so it matches only if no new enable happened
            // while the request was in flight.
            int generation = pollGeneration;
            GameManager.Instance.Connector.GetListJackpot(responseData =>
            {
                if (generation == pollGeneration)
                {
                    CallBackListJackpotInfo(responseData);
                }
            });
        }

        public void FastJoinRoom()
        {
            int roomIdValue = System.Convert.ToInt32(roomIdInput.text);
            var sendData = new Dictionary<byte, object>();
            sendData[1] = roomIdValue;
            SendRequest.getInst().MST_Client_Fast_Join_Board(sendData);
            roomIdInput.text = string.Empty;
        }
        private void CallBackListJackpotInfo(ResponseData responseData)
        {
            // On an error response no new wait is started, so polling stops until the popup is
            // enabled again.
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, false))
            {
                return;
            }
            List<JackPotModel> objJack = null;

            objJack = JsonConvert.DeserializeObject<List<JackPotModel>>(responseData.data);
            for (int i = 0; i < objJack.Count; i++)
            {
                jackpotValueText[objJack[i].GameRoomID - 1].GetComponent<TextNumberUpHelper>().IncreaseTo(objJack[i].JackpotFund);
            }
            // The next poll is scheduled only while the popup is active in the hierarchy.
            if (this.gameObject.activeInHierarchy)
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
            var sendData = new Dictionary<byte, object>();
            // A join-normal-game request with no parameters is sent on every show; activating the
            // object afterwards triggers OnEnable and starts polling.
            SendRequest.getInst().MST_Client_Join_Normal_Game(sendData);
            for (int i = 0; i < roomValueText.Length; i++)
            {
                roomValueText[i].text = AppUtils.formatMoney4(Config.GetInstance().configSetting.baseMoneyArray[i]); ;
            }
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
        #endregion

        #region Public Method
        #region Join Board Actions
        public void ClickPlay(int i)
        {
            AudioManager.getInst().PlayClickAudio();
            if (!Config.isBuildBundle)
            {

                // Non-bundle builds join at once; the type is saved for ReconnectNormalGame before
                // the function check, whatever its result.
                saveValueTestNormal = GetTypeRoomByIndex(i);
                if (!AppUtils.CheckFunction(GetFunctionByIndex(i)))
                {
                    return;
                }
                OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)GetTypeRoomByIndex(i));
            }
            else
            {
                // Unlike the challenge popup, both flags are reset on every tap here, so each tap
                // in a bundle build reloads before joining.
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
                saveValueTestNormal = GetTypeRoomByIndex(indexSelect);
                if (!AppUtils.CheckFunction(GetFunctionByIndex(indexSelect)))
                {
                    return;
                }
                OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)GetTypeRoomByIndex(indexSelect));
            }
        }

        public void ReconnectNormalGame()
        {
            if (saveValueTestNormal != TYPE_ROOM.NONE)
            {
                OnJoinRoom(0, GAME_TYPE.NORMAL_GAME_TYPE, (int)saveValueTestNormal);
            }
        }


        /// <summary>
        /// Indexes 0 to 2 map to the three normal room functions; any other index stays NONE.
        /// </summary>
        private FUNCTION_NAME GetFunctionByIndex(int index)
        {
            FUNCTION_NAME functionName = FUNCTION_NAME.NONE;
            switch (index)
            {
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
        /// Hides the popup, shows the loading screen with QuitGame as its callback and then the
        /// in-game screen, and only after that sends the join with the game type and room level.
        /// </summary>
        public void OnJoinRoom(long value, GAME_TYPE gameType, int levelRoom)
        {
            this.Hide();
            ScreenManager.getInst().ShowLoadingScreen(QuitGame);
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.IN_GAME_SCREEN);
            ModeController.instance.JoinRoomNormal(0, (int)gameType, levelRoom);
        }

        public void QuitGame()
        {
            PhotonServer.Instance.Disconnect();
            ScreenManager.getInst().HideAllPopup();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
        }

        /// <summary>
        /// Indexes 0 to 2 give the three room types; any other index returns NONE, which
        /// ReconnectNormalGame treats as nothing saved.
        /// </summary>
        private TYPE_ROOM GetTypeRoomByIndex(int index)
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
        #endregion

        #endregion
    }
}

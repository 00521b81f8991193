/*
 * Runs the battle waiting room. The join, other-join, rematch, leave and viewer handlers all
 * rebuild the player slots through CreatePlayerInWaitingRoomProcess from parallel arrays in the
 * server response. The rebuild's result decides the countdown: one player means the room is still
 * searching, while two or more start the countdown from the server's start time. Viewer responses
 * read the _VINJACK keys, and only the join and viewer handlers set the money and room labels.
 * Leaving sends a leave request after confirmation, and the leave response returns to the battle
 * lobby.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class WaitingPanel : BaseScreen
    {
        public GameObject waitingPlayerObjects;
        [HideInInspector]
        public List<WaitingPlayer> waitingPlayerList = new List<WaitingPlayer>();
        public UpdateTimeForServer countTime;
        public Text lbMoney;
        public GameObject iconSearch;
        public MenuPanel menuPanel;
        /// <summary>
        /// Holds four slot positions, so at most four players can be placed.
        /// </summary>
        private Vector3[] posArray;
        public RawImage bgWaitRoom;

        public SyncTimeControl syncTime;

        /// <summary>
        /// True when the local player's nickname is not among the room's names; recalculated on
        /// every rebuild.
        /// </summary>
        public bool isViewer;

        public Text roomText;
        public GameObject iconViewer;

        public void ShowWaitingPanel()
        {
            // The BG4 resource is loaded only when no texture has been assigned yet.
            if (bgWaitRoom.texture == null)
            {
                bgWaitRoom.texture = Resources.Load("BG4") as Texture;
            }

            syncTime.transform.SetParent(this.transform);
            AudioManager.getInst().PlayCountDownAudio();
            // The slot-building handlers index posArray, which is only created here or by a direct
            // CreatePosArray call.
            CreatePosArray();
            // The countdown stays hidden and the search icon shows until a response reports at
            // least two players.
            countTime.gameObject.SetActive(false);
            iconSearch.SetActive(true);
            this.gameObject.SetActive(true);
        }

        public void HandlePlayerJoinWaitingRoom(OperationResponse operationResponse)
        {
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.WAITING_ROOM_SCREEN, LOBBY_TYPE.NONE);
            // One level value per player, in the same order as the name, money and avatar arrays.
            int[] vipIdArray = (int[])operationResponse[(byte)PARAM_NAME.LEVEL];
            if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray))
            {
                int timeToStart = (int)operationResponse[(byte)PARAM_NAME.TIME_START_MATCH];
                SetCountDown(timeToStart);
                iconSearch.SetActive(false);
            }

            // The money label shows MONEY_BATTERY3 formatted with formatMoney4; the viewer path
            // shows MONEY_BET_VINJACK instead.
            long moneyRemainAndGem = (long)operationResponse[(byte)PARAM_NAME.MONEY_BATTERY3];
            lbMoney.text = AppUtils.formatMoney4(moneyRemainAndGem);

            string roomId = (string)operationResponse[(byte)PARAM_NAME.ROOM_ID];
            roomText.text = "#" + roomId;
        }

        public void HandleOtherPlayerJoinWaitingRoom(OperationResponse operationResponse)
        {
            int[] vipIdArray = (int[])operationResponse[(byte)PARAM_NAME.LEVEL];
            if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray))
            {
                int timeToStart = (int)operationResponse[(byte)PARAM_NAME.TIME_START_MATCH];
                SetCountDown(timeToStart);
                iconSearch.SetActive(false);
            }
        }

        public void HandleOtherLeaveRoomInWaiting(OperationResponse operationResponse)
        {
            int[] vipIdArray = (int[])operationResponse[(byte)PARAM_NAME.LEVEL];
            // When a leave drops the room to one player, the countdown is cancelled and searching
            // resumes. With two or more players left, the running countdown is not touched.
            if (!CreatePlayerInWaitingRoom(operationResponse, vipIdArray))
            {
                countTime.CancelCountTime();
                iconSearch.SetActive(true);
            }
        }

        public void HandleResponseLeaveRoom(OperationResponse operationResponse)
        {
            // The balance read from response key 1 becomes the gem balance. The screen then
            // returns to the battle lobby, where ClickBattleBtn reopens room selection.
            long moneyRemain = (long)operationResponse[1];
            MainPlayerInfo._instance.SetGemBalance(moneyRemain);
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.BATTLE);
            menuPanel.ClickBattleBtn();
        }

        public void HandleRematchGame(OperationResponse operationResponse)
        {
            int[] vipIdArray = (int[])operationResponse[(byte)PARAM_NAME.LEVEL];
            // Switches to the waiting screen before rebuilding, and keeps the money and room
            // labels from the previous match.
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.WAITING_ROOM_SCREEN, LOBBY_TYPE.NONE);
            if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray))
            {
                int timeToStart = (int)operationResponse[(byte)PARAM_NAME.TIME_START_MATCH];
                SetCountDown(timeToStart);
                iconSearch.SetActive(false);
            }
        }

        public void HandleViewer(OperationResponse operationResponse)
        {
            string[] nickNameArray = (string[])operationResponse[(byte)PARAM_NAME.NICK_NAME_ARR_VINJACK];
            long[] moneyArray = (long[])operationResponse[(byte)PARAM_NAME.MONEY_ARR_VINJACK];

            int[] avatarId = (int[])operationResponse[(byte)PARAM_NAME.AVATAR_ID_ARR_VINJACK];
            int[] vipIdArray = (int[])operationResponse[(byte)PARAM_NAME.LEVEL_ARR_VINJACK];

            if (CreatePlayerInWaitingRoomProcess(nickNameArray, moneyArray, avatarId, vipIdArray))
            {
                int timeToStart = (int)operationResponse[(byte)PARAM_NAME.TIME_START_MATCH_VINJACK];
                SetCountDown(timeToStart);
                iconSearch.SetActive(false);
            }

            long moneyBet = (long)operationResponse[(byte)PARAM_NAME.MONEY_BET_VINJACK];
            lbMoney.text = AppUtils.formatMoney4(moneyBet);

            string roomId = (string)operationResponse[(byte)PARAM_NAME.ROOM_ID_VINJACK];
            roomText.text = "#" + roomId;
        }

        public bool CreatePlayerInWaitingRoom(OperationResponse operationResponse, int[] vipIdArray)
        {
            string[] nickNameArray = (string[])operationResponse[(byte)PARAM_NAME.NICK_NAME_ARR];
            long[] moneyArray = (long[])operationResponse[(byte)PARAM_NAME.MONEY_ARR];
            int[] avatarId = (int[])operationResponse[(byte)PARAM_NAME.AVATAR_ID_ARR];

            return CreatePlayerInWaitingRoomProcess(nickNameArray, moneyArray, avatarId, vipIdArray);
        }

        private bool CreatePlayerInWaitingRoomProcess(string[] nickNameArray, long[] moneyArray, int[] avatarIdArray, int[] vipIdArray)
        {
            // Destroys the previous slots first, so every response redraws the room entirely from
            // its arrays.
            CytaLorUtils.cleanAllChilds(waitingPlayerObjects);
            int playerInWaitingRoom = nickNameArray.Length;
            // Starts as viewer and turns false on a nickname match: names [A, Me] give false, and
            // [A, B] give true.
            isViewer = true;

            for (int i = 0; i < playerInWaitingRoom; i++)
            {
                // Slot i takes posArray[i], and the money, level and avatar arrays must have at
                // least as many entries as the names.
                GameObject playerView = CytaLorUtils.createGO(Singleton<PrefabsControl>.Instance.waitingPlayerInfo, waitingPlayerObjects, Vector3.zero, posArray[i]);
                WaitingPlayer waitingPlayer = playerView.GetComponent<WaitingPlayer>();
                waitingPlayer.gameObject.SetActive(true);
                waitingPlayer.SetPlayerInfo(nickNameArray[i], moneyArray[i], vipIdArray[i], avatarIdArray[i]);

                waitingPlayerList.Add(waitingPlayer);

                if (nickNameArray[i].Equals(MainPlayerInfo._instance.nickname))
                {
                    isViewer = false;
                }
            }

            SetIconViewer(isViewer);

            // Exactly one player returns false, meaning still waiting; any other count, including
            // zero, returns true.
            if (playerInWaitingRoom == 1)
            {
                return false;
            }
            return true;
        }

        public void CreatePosArray()
        {
            if (posArray == null)
            {
                // A 2 by 2 grid with two x positions and two rows 135 units apart.
                posArray = new Vector3[4];
                posArray[0] = new Vector3(-165, 0, 0);
                posArray[1] = new Vector3(65, 0, 0);
                posArray[2] = new Vector3(-165, -135, 0);
                posArray[3] = new Vector3(65, -135, 0);
            }
        }

        public void SetCountDown(int timeCountDown)
        {
            countTime.SetStartTime(timeCountDown);
        }

        public override void OnBack()
        {
            base.OnBack();
            // An open command popup is accepted instead; otherwise back asks for confirmation
            // before leaving the room.
            if (ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.isShowPopup)
            {
                ScreenManager.getInst().commandPopup.ClickAccept();
                return;
            }

            ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_ROOM", () =>
            {
                HandleClickYesPopup();
            }, null, "BUTTON_ACCEPT");
        }

        private void SetIconViewer(bool isCheck)
        {
            if (isCheck)
            {
                iconViewer.SetActive(true);
            }
            else
            {
                iconViewer.SetActive(false);
            }
        }

        public override void HandleClickYesPopup()
        {
            // Base handling runs before the leave request is sent; the screen change waits for
            // HandleResponseLeaveRoom.
            base.HandleClickYesPopup();
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            SendRequest.getInst().MST_Client_Leave_Room(data);
        }
    }
}

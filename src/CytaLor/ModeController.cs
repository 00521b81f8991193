/*
 * Default client behaviour, made available through a static instance set in every Awake, so the
 * most recent Awake wins. ModeBot overrides each virtual method. Login loads the login scene.
 * Connecting shows the loading screen, registers the connect callback and requests the server URL.
 * ShotAuto fires once enough time has built up, and the join methods send room parameters through
 * SendRequest.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

namespace CytaLor
{
    public class ModeController : MonoBehaviour
    {
        public static ModeController instance;

        private void Awake()
        {
            instance = this;
        }

        public virtual void Login(Action<ResponseData> CallBackUrlApi)
        {
            SceneControl._instance.LoadScene(SCENE_TYPE.LOGIN_SCENE);
        }

        public virtual void SetFakeInfo(OperationResponse operationResponse)
        {

        }

        public virtual void ConnectToServerLogic(Action ConnectFail, PhotonServer.CALLBACK_CONNECTED callback = null, PhotonServer.CALLBACK_CONNECTED requestBot = null)
        {
            ScreenManager.getInst().ShowLoadingScreen(ConnectFail);
            Singleton<PhotonServer>.Instance.setCallbackConnect(callback);
            GetAipUrlServer._instance.GetUrlServer();
        }

        public virtual void DisconnectServerLogic()
        {
            if (PhotonServer.Instance != null)
            {
                PhotonServer.Instance.Disconnect();
            }
        }

        /// <summary>
        /// The caller adds time to timeCount and keeps the returned value, which becomes 0 after a
        /// shot. For example, AutoShootingVelocity 200 fires every 0.2 s.
        /// </summary>
        public virtual float ShotAuto(float timeCount, Action shotNormal, Action shotSuitable)
        {
            if(timeCount >= FishHunterApiConfig.Instance.gameData.gameParameter.AutoShootingVelocity / 1000f)
            {
                CountTimeInGame.instance.OnAction();
                shotNormal();
                return 0;
            }
            return timeCount;
        }

        public virtual void ShowOnlinePopupInGame(UnityAction callBack)
        {
            ScreenManager.getInst().ShowOnlinePopup(10, "ARE_YOU_ONLINE", "BUTTON_YES", ONLINE_POPUP_STATE.HAVE_CHOOSE, null, callBack);
        }

        /// <summary>
        /// Each parameter is placed under the key it is written with here, and sent with
        /// MST_Client_JoinRoom.
        /// </summary>
        public virtual void JoinRoomNormal(int roomType, int gameType, int levelRoom)
        {
            Dictionary<byte, object> objParams = new Dictionary<byte, object>();
            objParams[(byte)(JoinRoomParameterKey.GAME_TYPE)] = roomType;
            objParams[(byte)(JoinRoomParameterKey.ROOM_TYPE)] = gameType;
            objParams[(byte)(JoinRoomParameterKey.LEVEL_ROOM)] = levelRoom;
            SendRequest.getInst().MST_Client_JoinRoom(objParams);
        }

        public virtual void JoinRoomBattle(int battleRoomType, int gameType, int roomType)
        {
            Dictionary<byte, object> objParams = new Dictionary<byte, object>();
            objParams[(byte)(JoinRoomParameterKey.GAME_TYPE)] = battleRoomType;
            objParams[(byte)(JoinRoomParameterKey.ROOM_TYPE)] = gameType;
            objParams[(byte)(JoinRoomParameterKey.LEVEL_ROOM)] = roomType;
            SendRequest.getInst().MST_Client_JoinRoom(objParams);
        }
    }
}

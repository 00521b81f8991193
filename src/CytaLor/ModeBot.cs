/*
 * Overrides ModeController with a split on Config.isBuildBoot. When it is false, each method
 * behaves like the base version. When it is true, the bot flow runs: Login sets fixed cookie and
 * config settings, SetFakeInfo takes identity from the server response, and connection uses the
 * alpha server. Rooms are joined through bot join requests, auto-shooting uses a random interval,
 * and the online popup and disconnect are skipped.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Events;
using System;
 
using System.Collections.Generic;

namespace CytaLor
{
    public class ModeBot : ModeController
    {
        public override void Login(Action<ResponseData> CallBackUrlApi)
        {
            if(!Config.isBuildBoot)
            {
                SceneControl._instance.LoadScene(SCENE_TYPE.LOGIN_SCENE);
            }
            else
            {
                // Sets the version code and local cookie scope and points the config request at
                // the alpha API before asking for the API URL.
                Config.Version_code = 10;
                BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookieName = ".localhost";
                BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookieDomain = ".localhost";
                Config.CONFIG_URL = "http://api.fishing-alpha.example/appmobile/api/Config/getConfig";
                BDontDestroySingleton<GameManager>.Instance.Connector.GetUrlAPI(CallBackUrlApi);
            }
        }

        public override void SetFakeInfo(OperationResponse operationResponse)
        {
            if(Config.isBuildBoot)
            {
                // Response keys 3 and 4 hold the user id and name; the id is read as int and
                // stored in the long field.
                int userId = (int)operationResponse[3];
                string userName = (string)operationResponse[4];

                MainPlayerInfo._instance.id = userId;
                MainPlayerInfo._instance.username = userName;
            }
        }

        public override void ConnectToServerLogic(Action ConnectFail, PhotonServer.CALLBACK_CONNECTED callback = null, PhotonServer.CALLBACK_CONNECTED requestBot = null)
        {
            if(!Config.isBuildBoot)
            {
                ScreenManager.getInst().ShowLoadingScreen(ConnectFail);
                Singleton<PhotonServer>.Instance.setCallbackConnect(callback);
                GetAipUrlServer._instance.GetUrlServer();
            }
            else
            {
                // Selects the alpha server, then requests the URL, and registers requestBot
                // instead of callback.
                ScreenManager.getInst().ShowLoadingScreen(ConnectFail);
                GetAipUrlServer._instance.SetServer(SERVER_CONNECT.ALPHA);
                GetAipUrlServer._instance.GetUrlServer();
                Singleton<PhotonServer>.Instance.setCallbackConnect(requestBot);
            }
        }

        /// <summary>
        /// A bot build never disconnects here.
        /// </summary>
        public override void DisconnectServerLogic()
        {
            if(!Config.isBuildBoot)
            {
                base.DisconnectServerLogic();
            }
        }

        /// <summary>
        /// The bot's interval is NormalShootingVelocity / 1000 divided by a random factor from 0.75
        /// to 0.99; for example, 300 gives 0.3 / 0.8 = 0.375 s. It fires shotSuitable and returns 0
        /// so the counter restarts.
        /// </summary>
        public override float ShotAuto(float timeCount, Action shotNormal, Action shotSuitable)
        {
            if(!Config.isBuildBoot)
            {
                return base.ShotAuto(timeCount, shotNormal, shotSuitable);
            }
            else
            {
                float timeAutoShot = FishHunterApiConfig.Instance.gameData.gameParameter.NormalShootingVelocity / 1000f / (UnityEngine.Random.Range(75, 100) / 100f);
                if(timeCount >= timeAutoShot)
                {
                    CountTimeInGame.instance.OnAction();
                    shotSuitable();
                    return 0;
                }
                return timeCount;
            }
        }

        /// <summary>
        /// Does nothing for a bot so the presence popup never blocks it.
        /// </summary>
        public override void ShowOnlinePopupInGame(UnityAction callBack)
        {
            if(!Config.isBuildBoot)
            {
                base.ShowOnlinePopupInGame(callBack);
            }
        }

        /// <summary>
        /// A bot join always sends ROOM_TYPE 0 and uses the bot join request.
        /// </summary>
        public override void JoinRoomNormal(int roomType, int gameType, int levelRoom)
        {
            if(!Config.isBuildBoot)
            {
                base.JoinRoomNormal(roomType, gameType, levelRoom);
            }
            else
            {
                Dictionary<byte, object> objParams = new Dictionary<byte, object>();
                objParams[(byte)(JoinRoomParameterKey.GAME_TYPE)] = gameType;
                objParams[(byte)(JoinRoomParameterKey.ROOM_TYPE)] = 0;
                objParams[(byte)(JoinRoomParameterKey.LEVEL_ROOM)] = levelRoom;
                SendRequest.getInst().MST_Client_Join_Bot(objParams);
            }
        }

        /// <summary>
        /// A bot battle join always sends LEVEL_ROOM 4.
        /// </summary>
        public override void JoinRoomBattle(int battleRoomType, int gameType, int roomType)
        {
            if(!Config.isBuildBoot)
            {
                base.JoinRoomBattle(battleRoomType, gameType, roomType);
            }
            else
            {
                Dictionary<byte, object> objParams = new Dictionary<byte, object>();
                objParams[(byte)(JoinRoomParameterKey.GAME_TYPE)] = gameType;
                objParams[(byte)(JoinRoomParameterKey.ROOM_TYPE)] = battleRoomType;
                objParams[(byte)(JoinRoomParameterKey.LEVEL_ROOM)] = 4;
                SendRequest.getInst().MST_Client_Join_Bot(objParams);
            }
        }
    }
}

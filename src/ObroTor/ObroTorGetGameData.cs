/*
 * Runs the startup chain that ends in a server login. Start picks the config URL, shows a loading
 * popup and asks for the API URLs. Each callback stores what it parsed in Fishing2ApiConfig and
 * starts the next request: first game data, then the logic server IP, then a socket connection
 * whose connect action sends the login. If a socket is already connecting, Start skips the chain
 * and only calls the lobby panel's SetCountTimeInLobby.
 */
using System.Collections.Generic;
using CytaLor;
using Newtonsoft.Json;
using UnityEngine;

namespace ObroTor
{
    public class ObroTorGetGameData : MonoBehaviour
    {
        private void Start()
        {
            if (MyNetworkManager.Inst.IsConnecting)
            {
                Singleton<UIManager>.Instance.LobbyPanel.SetCountTimeInLobby();
                return;
            }
            // GameManager's IsUseAlphaConfig flag picks a fixed alpha config endpoint; otherwise
            // the URL comes from the domain config's Serverfishing2Url.
            if (BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig)
            {
                CONFIG.CONFIG_URL = "http://apifishing.alpha.example/fishingapiv2/api/config/GetFishingJoyConfig";
                SetVersionToAlpha();
            }
            else if (!BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig)
            {
                CONFIG.CONFIG_URL = GameManager.GameConfig.DomainConfig.Serverfishing2Url;
            }
            // GetConfigFail is given to ShowLoading and is also used below on a timeout, a nonzero
            // error code or a parse exception; it hides the loading popup and shows
            // NOT_LOAD_CONFIG.
            Singleton<UIManager>.Instance.PopupPanel.ShowLoading(GetConfigFail);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetUrlAPIFishing2(GetUrlConfig);
        }

        private void GetUrlConfig(ResponseData responseData)
        {
            AppUtils.DebugLog(responseData.data);
            if (responseData.isTimeOut)
            {
                GetConfigFail();
                return;
            }
            if (responseData.errorCode != 0)
            {
                GetConfigFail();
                return;
            }
            try
            {
                // When CheckErrorFromServerAPI reports an error, the method returns without
                // calling GetConfigFail.
                if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
                {
                    return;
                }

                var gameData = JsonConvert.DeserializeObject<APIUrlConfig>(responseData.data);
                Fishing2ApiConfig.Instance.apiUrlConfig = gameData;
                BDontDestroySingleton<GameManager>.Instance.Connector.GetGameDataFishing2(CallBackGetGameData);
            }
            catch
            {
                GetConfigFail();
            }
        }

        private void GetConfigFail()
        {
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_LOAD_CONFIG"), COMMAND_SERVER.LOGIN_ERROR, POPUP_LEVEL_PRIORITY.NONE);
        }

        private void CallBackGetGameData(ResponseData responseData)
        {
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
            {
                return;
            }

            AppUtils.DebugLog(responseData.data);
            // Game data is stored before the IP request, so it is in place before the login is
            // sent.
            GameDataConfig gameData = JsonConvert.DeserializeObject<GameDataConfig>(responseData.data);
            Fishing2ApiConfig.Instance.gameData = gameData;
            BDontDestroySingleton<GameManager>.Instance.Connector.GetIPServerV2(CallBackGetServerLogicIp);
        }

        private void CallBackGetServerLogicIp(ResponseData responseData)
        {
            // A nonzero error code shows NOT_CONNECT_TO_SERVER with the KICK_PLAYER command; a
            // zero code connects to the returned IpRaw.
            if (responseData.errorCode == 0)
            {
                if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
                {
                    return;
                }

                var ip = JsonConvert.DeserializeObject<Assets.Scripts.Data.IpServerLogicModel>(responseData.data);
                MyNetworkManager.Inst.ChangeConnectString(ip.IpRaw);
                // The connect action is set before Connect is called, so it is in place when the
                // connection completes.
                MyNetworkManager.Inst.SetActionAfterConnect(SendLoginMessage);
                MyNetworkManager.Inst.Connect();
            }
            else
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_CONNECT_TO_SERVER"), COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
            }
        }

        private void SendLoginMessage()
        {
            int merchantId = (int)CONFIG.Merchant;
            int platform = AppUtils.GetPlatformId();

            // Player info is filled from AccountInfo before its user name is read. Keys 1 to 4
            // carry the user name, the auth cookie value, the platform id and the merchant id.
            ObroTorMainPlayerInfo.Instance.SetUpInfo(BDontDestroySingleton<GameManager>.Instance.AccountInfo);
            Dictionary<byte, object> parameters = new Dictionary<byte, object>();
            parameters[1] = ObroTorMainPlayerInfo.Instance.UserName;
            parameters[2] = BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie.Value;
            parameters[3] = platform;
            parameters[4] = merchantId;
            SendRequest.MST_Client_Login(parameters);
        }

        private void SetVersionToAlpha()
        {
        }
    }
}

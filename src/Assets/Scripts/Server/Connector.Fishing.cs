/*
 * Sends the fishing games' HTTP requests and hands each reply to a caller's callback. The requests
 * form two families. The CytaLor family goes through RequestProcess with URLs from
 * FishHunterApiConfig. The ObroTor family goes through RequestProcess2 with URLs from
 * Fishing2ApiConfig. Most endpoint methods only build a Hashtable body and pass it on. Captcha
 * state is kept on the connector: GetCaptcha fills _captcha for the currency conversions and
 * VerifyCaptcha, and GetMiniDragonCaptcha fills the obrotor fields for MiniDragonVerifyCaptcha, so
 * each fetch must finish before its matching submit.
 */
using System;
using System.Collections;
using BestHTTP;
using CytaLor;
using Newtonsoft.Json;
using UnityEngine;
using DraleTiaPlugin.Connector;
using ObroTor;
using Assets.Scripts.Model.CardGameJackpot;
using ScreenManager = CytaLor.ScreenManager;
using AppUtils = CytaLor.AppUtils;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector {

        /// <summary>
        /// Posts data to url and wraps the result for the CaKiem backend. It calls callBack
        /// on every outcome when one is given, and a null callBack is skipped.
        /// </summary>
        public void RequestProcess(string url, Hashtable data, bool isUseCookie, Action<CytaLor.ResponseData> callBack)
        {
            // One response object per call is captured by both lambdas, so whichever path runs
            // fills it and hands the same instance to callBack.
            var responseData = new CytaLor.ResponseData();

            POST(url, data, isUseCookie, response => {
                // A null or empty body is one case: errorCode is set and data and
                // statusCodeFishingJoy keep their defaults, so callers tell this case apart by
                // errorCode alone.
                if (response.DataAsText == null || response.DataAsText.Equals(string.Empty))
                {
                    responseData.errorCode = -999999;
                }
                else
                {
                    responseData.data = response.DataAsText;
                    responseData.statusCodeFishingJoy = response.StatusCode;
                }

                callBack?.Invoke(responseData);
            }, () => {
                // The second lambda is the failure path; callers see it as isTimeOut being true
                // and errorCode left unset.
                responseData.isTimeOut = true;

                ScreenManager.getInst().ShowToastPopup("NOT_CONNECT_AUTHEN_SERVER");

                callBack?.Invoke(responseData);
            });
        }

        public void GetUserInfor(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // The body is empty; what is sent beyond the URL depends on the cookie flag, here
            // true.
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_USER_INFOR, data,true, callBack);
        }

        public void GetListKillFish(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_DEAD_FISH_IN_DAY, data, true, callBack);
        }

        public void ChangeGemToNormelor(long gem, int merchantId, string userCaptcha, Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            data.Add("AmountGem", gem);
            data.Add("MerchantID", merchantId);
            // The platform code is sent as a plain int, not as the enum name.
            data.Add("SourceID", (int) AppUtils.GetCodePlatform());
            // _captcha comes from the last GetCaptcha reply, so GetCaptcha must run before this
            // call or the token sent is whatever is held at the time.
            data.Add("Verify",_captcha);
            data.Add("Captcha",userCaptcha);
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.CHANGE_GEM_TO_NORMELOR, data, true, callBack);
        }

        public void ChangeNormelorToGem(long normelor, int merchantId,string userCaptcha, Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            data.Add("AmountNormelor", normelor);
            data.Add("MerchantID", merchantId);
            data.Add("SourceID", (int) AppUtils.GetCodePlatform());
            // Uses the same captcha token as ChangeGemToNormelor. A token used by one conversion is
            // still held here until GetCaptcha replaces it.
            data.Add("Verify",_captcha);
            data.Add("Captcha",userCaptcha);
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.CHANGE_NORMELOR_TO_GEM, data, true, callBack);
        }

        public void GetListJackpot(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_LIST_JACKPOT, data, true, callBack);
        }

        public void GetListJackpotNormalRoom(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_JACKPOT_NORMAL_HISTORY, data, true, callBack);
        }
        public void GetListJackpotBattleRoom(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_JACKPOT_BATTLE_HISTORY, data, true, callBack);
        }

        public void GetRankTopWin(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_TOP_WINNER, data, true, callBack);
        }

        public void GetHistoryGame(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // The three history calls pass isUseCookie false, unlike the other CytaLor requests
            // here.
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_HISTORY, data, false, callBack);
        }

        public void GetHistoryCashIn(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_CASH_IN_URL, data, false, callBack);
        }

        public void GetHistoryCashOut(Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_CASH_OUT_URL, data, false, callBack);
        }

        public void VerifyCaptcha(string userCaptcha, Action<CytaLor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // Verify carries the server token saved by GetCaptcha, and Text carries what the user
            // typed.
            data.Add("Verify",_captcha);
            data.Add("Text",userCaptcha);
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.VERIFY_SHOP_CAPTCHA, data, true, callBack);
        }
        public void GetCaptcha(string url, Action<Texture2D> callback)
        {
            GETS(url, false, response => {
                // The reply must be a JSON string array with at least two entries: index 0 is the
                // token kept in _captcha and index 1 is the base64 image.
                string[] arrString = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                string base64 = arrString[1];
                _captcha = arrString[0];
                byte[] bytes = Convert.FromBase64String(base64);
                // LoadImage resizes the texture to the decoded image, so 98x45 only sets the
                // starting size.
                Texture2D texture = new Texture2D(98, 45, TextureFormat.ARGB32, false);
                texture.LoadImage(bytes);
                callback(texture);
            }, () => {
                // The failure path only logs. The callback is never called, so a caller waiting on
                // the texture gets no signal.
                AppUtils.DebugLog("can't Get Captcha");
            });
        }

        public void GetGameDataFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // The ObroTor calls pass isUseCookie false, except MiniDragonVerifyCaptcha.
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetGameDataUrl, data,false, callBack);
        }

        public void GetIPServerV2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetServerLogicIp, data,false, callBack);
        }

        public void GetUrlAPIFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // This URL comes from ObroTor.CONFIG, not from Fishing2ApiConfig, so this call does
            // not need apiUrlConfig to be loaded.
            RequestProcess2(ObroTor.CONFIG.CONFIG_URL, data,false, callBack);

        }

        public void GetHistoryGameFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetUserPlayHistory, data, false, callBack);
        }

        public void GetHistoryCashInFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetUserCashIn, data, false, callBack);
        }

        public void GetHistoryCashOutFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetUserCashOut, data, false, callBack);
        }

        public void GetTopJackpotFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetTopRankingUrl, data, false, callBack);
        }

        public void GetTopWinFishing2(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetTopInterestRanking, data, false, callBack);
        }

        public void GetJackpotValue(Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // Only apiUrlConfig and its GetJackpotValue URL are checked;
            // Fishing2ApiConfig.Instance itself is used without a check.
            if (Fishing2ApiConfig.Instance.apiUrlConfig != null && Fishing2ApiConfig.Instance.apiUrlConfig.GetJackpotValue != null)
            {
                RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.GetJackpotValue, data, false, callBack);
            }
            else
            {
                // With no URL, the callback gets null instead of a ResponseData, so callers must
                // handle null as well as the errorCode and timeout cases.
                callBack?.Invoke(null);
            }
        }
        public void GetMiniDragonCaptcha(Action<Texture2D> callback)
        {
            GETS(Fishing2ApiConfig.Instance.apiUrlConfig.GetCaptCha, false, response => {
                // This reply must have at least four entries: token, base64 image, hash and time,
                // in that order. Each is kept for MiniDragonVerifyCaptcha.
                string[] arrString = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                string base64 = arrString[1];
                obrotorCaptcha = arrString[0];
                obrotorCaptchaMd5 = arrString[2];
                obrotorTime = arrString[3];
                byte[] bytes = Convert.FromBase64String(base64);
                Texture2D texture = new Texture2D(98, 45, TextureFormat.ARGB32, false);
                texture.LoadImage(bytes);
                callback(texture);
            }, () => {
                // As in GetCaptcha, failure only logs and the callback is not called.
                Debug.Log("can't Get Captcha");
            });
        }
        public void MiniDragonVerifyCaptcha(string userCaptcha, Action<ObroTor.ResponseData> callBack = null)
        {
            var data = new Hashtable();
            // All three stored values come from one GetMiniDragonCaptcha reply. A newer fetch
            // replaces them together, so the typed text must answer the latest image.
            data.Add("Verify",obrotorCaptcha);
            data.Add("Text",userCaptcha);
            data.Add("Time",obrotorTime);
            data.Add("CaptchaMd5",obrotorCaptchaMd5);
            // Unlike the other ObroTor calls, this one passes isUseCookie true.
            RequestProcess2(Fishing2ApiConfig.Instance.apiUrlConfig.ValidateCaptCha, data, true, callBack);
        }
        /// <summary>
        /// Mirrors RequestProcess for the ObroTor backend, except that a timeout shows no toast
        /// and the url is logged.
        /// </summary>
        public void RequestProcess2(string url, Hashtable data, bool isUseCookie, Action<ObroTor.ResponseData> callBack)
        {
            var responseData = new ObroTor.ResponseData();
            // Each ObroTor request URL goes to the Unity log before the post.
            Debug.Log(url);
            POST(url, data, isUseCookie, response => {
                if (response.DataAsText == null || response.DataAsText.Equals(string.Empty))
                {
                    // Same sentinel as RequestProcess, so code that reads either response type can
                    // use one check for an empty body.
                    responseData.errorCode = -999999;
                }
                else
                {
                    responseData.data = response.DataAsText;
                    responseData.statusCodeFishingJoy = response.StatusCode;
                }
                callBack?.Invoke(responseData);
            }, () => {
                // No toast is shown here, so any message on the timeout path is left to the
                // callback.
                responseData.isTimeOut = true;
                callBack?.Invoke(responseData);
            });
        }
    }
}

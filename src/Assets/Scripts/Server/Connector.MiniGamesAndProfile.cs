/*
 * Wraps many server endpoints: mini-game data, the inbox, photo upload, transaction history,
 * leaderboards, VIP info and gift codes. Each method builds a URL from configured domain strings,
 * sends it with the GET or POST helper of BaseConnector, and turns the response in a delegate. The
 * usual route tries to deserialize the body with Newtonsoft into a model and pass it to a success
 * callback. If that throws, a non-empty body goes through convertMessenger and an empty one
 * becomes the fixed connection-error text. The methods share the _manager state and the _captcha
 * field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Event.EventBomb;
using Assets.Scripts.Model.OanTuTi;
using Assets.Scripts.Model.PowerBall;
using Assets.Scripts.Model.Inbox;
using Assets.Scripts.Model.LuckyWild;

using UnityEngine;
using Newtonsoft.Json;
using BestHTTP;
using Assets.Scripts.Model.DSDL;
using Assets.Scripts.Model.Hoso;
using Assets.Scripts.Model.VipAndGiftCode;
using Assets.Scripts.Model.NapTieu;
using DraleTiaPlugin.Connector;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
        /// <summary>
        /// Builds the query by plain concatenation, so betType 2 and topCount 10 give
        /// "?betType=2&amp;topCount=10". The body is deserialized with no try block, so a malformed
        /// body throws inside the response delegate and callBack is not reached. On a transport
        /// failure only a log line is written and callBack never runs.
        /// </summary>
        public void GetHistoryLuckyWild(int betType, int topCount, Action<List<LWHistoryModel>> callBack)
        {
            var url = _manager.DomainInfo.GetHistoryLuckyWild + "?betType=" + betType +
                      "&topCount=" + topCount;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    callBack.Invoke(JsonConvert.DeserializeObject<List<LWHistoryModel>>(response.DataAsText));
                }, delegate { Utils.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Follows the shared pattern. The model goes to callBackSuccess, and both a parse failure
        /// and a transport failure end in callBackFail with a message string.
        /// </summary>
        public void PoweBallGetJackpot(Action<PowerBallGetJackpot> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.PowerBallGetJackpot;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    // The try also wraps the callBackSuccess call, so an exception thrown by the
                    // caller's own handler lands in the catch below and is reported through
                    // callBackFail as if the server had failed.
                    try
                    {
                        var model = JsonConvert.DeserializeObject<PowerBallGetJackpot>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        // A body that is present but does not parse as the model is handed to
                        // convertMessenger to produce the message. An empty body is treated the
                        // same as a connection failure.
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }
        /// <summary>
        /// Same flow as the jackpot request, but the body is parsed as PowerBallCurrentData.
        /// </summary>
        public void PowerBallGetCurrentData(Action<PowerBallCurrentData> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.PowerBallGetCurrentData;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<PowerBallCurrentData>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Paging values are appended raw, so currentPage 2 and pageSize 20 give
        /// "?CURPAGE=2&amp;PAGE_SIZE=20". The server's page numbering is not fixed here, so callers
        /// must match it.
        /// </summary>
        public void PowerBallGetTopSingles(int currentPage, int pageSize,
            Action<PowerBallBetOfAccount> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.PowerBallGetTopSingles +
                         "?CURPAGE=" + currentPage + "&PAGE_SIZE=" + pageSize;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<PowerBallBetOfAccount>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }
        /// <summary>
        /// Same query shape and the same PowerBallBetOfAccount model as the singles list. Only the
        /// configured endpoint differs.
        /// </summary>
        public void PowerBallGetTopGroups(int currentPage, int pageSize,
            Action<PowerBallBetOfAccount> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.PowerBallGetTopGroups +
                         "?CURPAGE=" + currentPage + "&PAGE_SIZE=" + pageSize;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<PowerBallBetOfAccount>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Sends the bet as form fields in a Hashtable. betData is passed through as an opaque
        /// string, so its format is entirely the caller's responsibility.
        /// </summary>
        public void PowerBallSetBet(string betData, int betType, int systemId,
            Action<PowerBallSetBetResponse> callBackSuccess, Action<string> callBackFail)
        {
            var param = new Hashtable
            {
                {"_BetData", betData},
                {"_BetType", betType},
                {"_SystemID", systemId}
            };
            string url = _manager.DomainInfo.PowerBallSetBet;
            POST(url, param, true,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<PowerBallSetBetResponse>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// The date string is concatenated without encoding. The caller must supply it already in
        /// the format the server expects, and it must contain no characters that break a query
        /// string.
        /// </summary>
        public void PowerBallGetDataStatitics(string date,
            Action<PowerBallDataStatitics> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.PowerBallGetDataStatitics + "?Date=" + date;
            GET(url, true,
                delegate (HTTPResponse response) {
                    try {
                        var model = JsonConvert.DeserializeObject<PowerBallDataStatitics>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch {
                        if (!string.IsNullOrEmpty(response.DataAsText)) {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }
        #region OanTuTi


        /// <summary>
        /// Uses POST with a null body and carries its parameters in the query string. The list is
        /// deserialized without a try, so a bad body throws inside the delegate, and a transport
        /// failure is only written to the Unity log.
        /// </summary>
        public void GetTopAccountOanTuTi(int bettype, int TopCount,Action<List<TopAccountModel>> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.OTTGetTopDailyWinners + "?BetType=" + bettype +
                               "&TopCount=" + TopCount;
            POST(url, null, true,
                delegate(HTTPResponse response)
                {
                    callBackSuccess.Invoke(JsonConvert.DeserializeObject<List<TopAccountModel>>(response.DataAsText));
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
        /// <summary>
        /// accountID is a long so that large account numbers survive the concatenation intact. The
        /// response is parsed straight into OttAccountStatitics with no error handling.
        /// </summary>
        public void GetAccountStatiticsOanTuTi(int bettype, long accountID, Action<OttAccountStatitics> callBackSuccess, Action<string> callBackFail) {
            var url = _manager.DomainInfo.OTTGetStatitics + "?BetType=" + bettype +
                      "&AccountID=" + accountID;
            POST(url, null, true,
                delegate(HTTPResponse response) {
                    callBackSuccess.Invoke(JsonConvert.DeserializeObject<OttAccountStatitics>(response.DataAsText));
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
        /// <summary>
        /// Hands the raw response text to the callback without parsing it, so the caller does the
        /// deserialization. This URL inserts "/?" before the query, unlike the top-winners call.
        /// </summary>
        public void GetAccountHistoryOanTuTi(int bettype, int TopCount, Action<string> callBackSuccess,
             Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.OTTGetAccountHistory + "/?BetType=" + bettype + "&TopCount=" + TopCount;
            POST(url, null, true,
                delegate (HTTPResponse response) {
                    callBackSuccess.Invoke(response.DataAsText);
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Same request and parse shape as GetTopAccountOanTuTi, pointed at the arena endpoint and
        /// producing the same TopAccountModel list.
        /// </summary>
        public void GetTopArenaOanTuTi(int bettype, int TopCount, Action<List<TopAccountModel>> callBackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.OTTGetTopArena + "?BetType=" + bettype +
                                "&TopCount=" + TopCount;
            POST(url, null, true,
                delegate (HTTPResponse response)
                {
                    callBackSuccess.Invoke(JsonConvert.DeserializeObject<List<TopAccountModel>>(response.DataAsText));
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Returns the raw arena history text, with the same "/?" query form as the account history
        /// call.
        /// </summary>
        public void GetArenaHistoryOanTuTi(int bettype, int TopCount, Action<string> callBackSuccess,
            Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.OTTGetArenaHistory + "/?BetType=" + bettype + "&TopCount=" + TopCount;
            POST(url, null, true,
                delegate(HTTPResponse response) {
                    callBackSuccess.Invoke(response.DataAsText);
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
        #endregion

        /// <summary>
        /// Reads the endpoint through the GameManager singleton rather than _manager. It passes
        /// false as the third argument to POST where most calls here pass true.
        /// </summary>
        public void GetCaptchaInbox(Action<Texture2D> callbackSuccess, Action<string> callBackFail)
        {
            string getCapchaUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.IB_GetCaptcha;
            POST(getCapchaUrl, null, false,
                delegate(HTTPResponse response) {
                    // The body is expected to be a JSON string array whose element at index 1
                    // holds a base64 image. An array with fewer than two elements, or invalid
                    // base64, throws inside the delegate, and callbackSuccess is then not called.
                    var arr = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                    string encodedImage = arr[1];
                    byte[] imageBytes = Convert.FromBase64String(encodedImage);
                    // The 86x40 size is only the initial allocation. Unity's LoadImage replaces
                    // the texture's dimensions and format with those of the decoded PNG or JPG.
                    Texture2D texture2D = new Texture2D(86, 40, TextureFormat.ARGB32, false);
                    
                    texture2D.LoadImage(imageBytes);
                    callbackSuccess.Invoke(texture2D);
                }, 
                delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        public void ReceiveInbox(long idInbox, string captcha, Action callbackSuccess, Action<int> callBackFail)
        {
            // idInbox is appended directly after the configured URL, so that URL must already end
            // with the query key and "=". The captcha follows as a second parameter, unencoded.
            var receiveInboxUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.IB_ReceiveInbox +
                                  idInbox + "&captcha=" + captcha;
            POST(receiveInboxUrl, null, true,
                delegate(HTTPResponse response)
                {
                    // The body must be a plain integer, or int.Parse throws. For example, "5"
                    // calls callbackSuccess, while "0" or "-3" pass 0 or -3 to callBackFail as a
                    // code. A transport failure shows a message through GameManager instead of
                    // calling either callback.
                    if (int.Parse(response.DataAsText) > 0)
                    {
                        callbackSuccess.Invoke();
                    }
                    else
                    {
                        callBackFail.Invoke(int.Parse(response.DataAsText));
                    }
                }, 
                delegate { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }

        /// <summary>
        /// Has three outcomes. A non-empty body that parses hands its Pages list to callBack, and
        /// an empty body calls callback2. A non-empty body that fails to parse is swallowed, so
        /// neither callback fires.
        /// </summary>
        public void GetMessageInbox(int page, int recordPerPage, Action<List<UserNotify>> callBack,
            Action callback2)
        {
            string url = _manager.DomainInfo.IB_GetMessageInbox + "/?page=" + page + "&recordPerPage=" + recordPerPage;
            GET(url, true,
                delegate (HTTPResponse response) {
                    if (!string.IsNullOrEmpty(response.DataAsText)) {
                        try {
                            var instance = JsonConvert.DeserializeObject<InboxMessage>(response.DataAsText);
                            callBack.Invoke(instance.Pages);
                        }
                        catch {
                        }
                    }
                    else {
                        callback2.Invoke();
                    }
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// The body must be a bare JSON number. For example, "7" becomes 7, while anything else
        /// throws inside the delegate.
        /// </summary>
        public void CountMessageInbox(Action<int> callBack)
        {
            string url = _manager.DomainInfo.IB_CountMessageInbox;
            GET(url, true,
                delegate(HTTPResponse response) { callBack.Invoke(JsonConvert.DeserializeObject<int>(response.DataAsText)); },
                delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// The id is appended directly to the configured URL. callBack fires on any server response
        /// regardless of its content, and a transport failure is only logged.
        /// </summary>
        public void DeleteMessage(long id, Action callBack)
        {
            string url = _manager.DomainInfo.IB_DeleteMessage + id;
            GET(url, true,
                delegate(HTTPResponse response) { callBack.Invoke(); },
                delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Follows the same shape as DeleteMessage: the id is concatenated onto the URL and the
        /// callback ignores the body.
        /// </summary>
        public void AckMessage(long id, Action callBack)
        {
            string url = _manager.DomainInfo.IB_AckMessage + id;
            GET(url, true,
                delegate(HTTPResponse response) { callBack.Invoke(); },
                delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Sends the image bytes together with game, type and prize fields in one form Hashtable.
        /// How POST encodes the byte array is decided by the base connector.
        /// </summary>
        public void UploadPhoto(int gameID, int type, long prizeAmount, byte[] photoBytes, Action<ResponseImage> callBack)
        {
            var param = new Hashtable
            {
                { "ImageBytes", photoBytes },
                { "Type", type },
                { "PrizeAmount", prizeAmount },
                { "GameID", gameID }
            };

            POST(_manager.DomainInfo.UploadFileUrl, param, true,
                delegate (HTTPResponse response) {
                    try {
                        var result = JsonConvert.DeserializeObject<ResponseImage>(response.DataAsText);
                        // A negative ErrorCode ends the handler silently, so callBack only ever
                        // receives results with ErrorCode of zero or more. Parse errors are
                        // written with Debug.LogError, and no failure delegate is supplied.
                        if (result.ErrorCode < 0) {
                            return;
                        }
                        callBack(result);
                    }
                    catch (Exception ex) {
                        Debug.LogError(ex.Message);
                    }
                }, null);
        }

        /// <summary>
        /// Fire-and-forget: both response delegates are null, so the caller learns nothing about
        /// success or failure.
        /// </summary>
        public void RemovePhoto(string urlPhoto)
        {
            var param = new Hashtable
            {
                {
                    "ImageUrl", urlPhoto
                }
            };
            POST(_manager.DomainInfo.RemoveFileUrl, param, true, null, null);
        }


        public void GetTransactionLogs(string moneyType, string historyType, int page, int recordPerPage,
            bool isUseCookie = false, Action<HistoryModel> callBackSuccess = null,
            Action<string> callBackFail = null)
        {
            // gameId is fixed at 0 in the query. For example, moneyType "1", historyType "2", page
            // 1 and recordPerPage 10 give
            // "?gameId=0&moneyType=1&page=1&recordPerPage=10&historyType=2".
            string url = _manager.DomainInfo.GetTransactionLogs +
                         $"?gameId=0&moneyType={moneyType}&page={page}&recordPerPage={recordPerPage}&historyType={historyType}";
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<HistoryModel>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }
                        
                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// moneyType is fixed at 1 in this query. transId is appended unencoded after "?tranid=".
        /// </summary>
        public void GetTransactionDetail(string transId, Action<List<CardInfo>> callBackSuccess, Action<string> callBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetTransactionDetail;
            url += "?tranid=" + transId + "&moneyType=1";
            GET(url, true,
                delegate (HTTPResponse response) {
                    try {
                        var model = JsonConvert.DeserializeObject<List<CardInfo>>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch {
                        if (!string.IsNullOrEmpty(response.DataAsText)) {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetLeaderBoard(GameManager.EGame eGameId, GameManager.EMoneyType roomType,
            Action<List<AccountGameProfile>> callBackSuccess)
        {
            // The enums are cast to their numeric values, gameId as a byte and roomType as an int.
            // For example, an EGame member whose value is 5 produces "gameId=5".
            string url = _manager.DomainInfo.GetLeaderBoardUrl + "?gameId=" + (byte) eGameId + "&roomType=" +
                         (int) roomType;
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    // Parse errors are ignored and no failure delegate is passed. If anything
                    // fails, callBackSuccess simply never runs.
                    try
                    {
                        var model = JsonConvert.DeserializeObject<List<AccountGameProfile>>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }, null);
        }

        public void GetDSDL(Action<List<DSDLModel>> CallBackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.DSDLUrl;
            GET(url, false,
                delegate (HTTPResponse response) {
                    try {
                        var model = JsonConvert.DeserializeObject<List<DSDLModel>>(response.DataAsText);
                        // The body is parsed before the status is checked. A non-success response
                        // whose body still parses gets the generic "try again later" text, while
                        // one that does not parse falls to the catch path.
                        if (response.IsSuccess) {
                            CallBackSuccess.Invoke(model);
                        }
                        else {
                            callBackFail.Invoke("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch {
                        if (!string.IsNullOrEmpty(response.DataAsText)) {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetStockAccount()
        {
            // Reads its URL from the static GameManager.GameConfig.DomainConfig rather than
            // DomainInfo. The result is stored on _manager.StockAccount instead of being passed to
            // a callback. An empty body leaves the previous StockAccount unchanged.
            GET(GameManager.GameConfig.DomainConfig.GetStockAccount, true,
                delegate(HTTPResponse response)
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                        _manager.StockAccount = JsonConvert.DeserializeObject<StockAccount>(response.DataAsText);
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// accountId is taken from _manager.AccountInfo at call time, so account info must be
        /// loaded before this call. The raw text goes to the callback, and no failure delegate is
        /// passed.
        /// </summary>
        public void GetUserProfile(byte gameId, Action<string> callback)
        {
            var url = _manager.DomainInfo.GetUserProfileByGameUrl + "?gameId=" + gameId + "&accountId=" +
                           _manager.AccountInfo.AccountID;

            
            GET(url, true,
                delegate(HTTPResponse response)
                {
                    callback.Invoke(response.DataAsText);
                }, null);
        }
        /// <summary>
        /// Uses the static DomainConfig URL and passes false to GET. Otherwise it follows the
        /// shared parse-or-convertMessenger pattern.
        /// </summary>
        public void GetVipInfo(Action<GetVipModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = GameManager.GameConfig.DomainConfig.GetVipInfo;
            GET(url, false,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<GetVipModel>(response.DataAsText);
                        callBackSuccess.Invoke(model);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }
        /// <summary>
        /// The body is deserialized with no try block, so a malformed list throws inside the
        /// delegate. A transport failure is only logged.
        /// </summary>
        public void GetListJackpot(Action<List<SlotJackpotModel>> callback) {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetListJackpot;
            GET(url, true,
                delegate(HTTPResponse response) {
                    callback.Invoke(JsonConvert.DeserializeObject<List<SlotJackpotModel>>(response.DataAsText));
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        /// <summary>
        /// Same handling as GetListJackpot against the fishing jackpot endpoint, producing the same
        /// SlotJackpotModel list.
        /// </summary>
        public void GetListFishingJackpot(Action<List<SlotJackpotModel>> callback) {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetListFishingJackpot;
            GET(url, true,
                delegate(HTTPResponse response) {
                    callback.Invoke(JsonConvert.DeserializeObject<List<SlotJackpotModel>>(response.DataAsText));
                }, delegate { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
       
        public void GetEventBomb(Action<EventBombModel> CallBackSuccess, Action callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.EventBombUrl;
            GET(url, false,
                delegate(HTTPResponse response) {
                    try {
                        var model = JsonConvert.DeserializeObject<EventBombModel>(response.DataAsText);
                        // Both values must be positive. For example, bombID 3 with remainWait 0,
                        // or bombID 0 with remainWait 60, goes to callBackFail. Parse errors,
                        // exceptions from CallBackSuccess and transport failures all end in the
                        // same parameterless callBackFail.
                        if (model.bombID > 0 && model.remainWait > 0) {
                            CallBackSuccess.Invoke(model);
                        }
                        else {
                            callBackFail.Invoke();
                        }
                    }
                    catch {
                        callBackFail.Invoke();
                    }
                },
                delegate { callBackFail(); });
        }
        public void UseGiftCode(string giftcode, string captcha, Action<GiftCodeResponse> callbackSuccess,
            Action<string> callBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.UseGiftCode;
            // Pairs the user's captcha answer with the value held in _captcha at call time, sent
            // as "verify". That field must therefore hold the token that matches the captcha the
            // user answered.
            var param = new Hashtable
            {
                {"giftcode", giftcode},
                {"captcha", captcha},
                {"verify", _captcha}
            };
            POST(url, param, true,
                delegate(HTTPResponse response)
                {
                    Debug.Log(response.IsSuccess);
                    try
                    {
                        var model = JsonConvert.DeserializeObject<GiftCodeResponse>(response.DataAsText);
                        // A ResponseStatus of 0 counts as success, and only negative values are
                        // rejected. If Data is null, the NullReferenceException sends the flow to
                        // the catch path, where the body goes through convertMessenger.
                        if (model.Data.ResponseStatus >= 0)
                        {
                            callbackSuccess.Invoke(model);
                        }
                        else
                        {
                            callBackFail.Invoke("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        public void CheckVipCode(string userCaptcha, string vipCode,
            Action<VIPAccountResponse> CallBackSuccess, Action<string> callBackFail)
        {
            // Sends the same captcha/verify pairing as UseGiftCode, with _captcha read at call
            // time.
            var param = new Hashtable
            {
                {"captcha", userCaptcha },
                {"verify", _captcha },
                {"vipcode", vipCode }
            };
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.CheckVipCode;
            POST(url, param, false,
                delegate(HTTPResponse response)
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<VIPAccountResponse>(response.DataAsText);
                        // Success requires both a positive AccountID and a non-empty Username. For
                        // example, AccountID 0 or an empty name gives the generic error text even
                        // when the body parsed.
                        if (model.AccountID > 0 && !string.IsNullOrEmpty(model.Username))
                        {
                            CallBackSuccess.Invoke(model);
                        }
                        else
                        {
                            callBackFail.Invoke("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }

        public void UpdateVipInfo(string nickName, string password,
            Action CallBackSuccess, Action<string> callBackFail)
        {
            var param = new Hashtable
            {
                {"NickName", nickName },
                {"Password", password }
            };
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.UpdateVipInfo;
            POST(url, param, false,
                delegate (HTTPResponse response) {
                    try {
                        // Success is judged only by HTTP status 200, and the body is ignored. A
                        // non-200 response with an empty body calls neither callback. The catch
                        // runs only if CallBackSuccess or convertMessenger throws.
                        if (response.StatusCode == 200) {
                            CallBackSuccess.Invoke();
                        }
                        else {
                            if (!string.IsNullOrEmpty(response.DataAsText)) {
                                callBackFail.Invoke(convertMessenger(response.DataAsText));
                            }
                        }
                    }
                    catch {
                        if (!string.IsNullOrEmpty(response.DataAsText)) {
                            callBackFail.Invoke(convertMessenger(response.DataAsText));
                        }
                        else {
                            callBackFail.Invoke("Không thể kết nối được tới máy chủ!");
                        }

                    }
                }, delegate { callBackFail.Invoke("Không thể kết nối được tới máy chủ!"); });
        }
    }
}

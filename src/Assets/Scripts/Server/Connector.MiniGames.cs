/*
 * Wraps the HTTP endpoints of several mini-games (Sodo, Sicbo, Roulette, HiLo, MiniPoker, BauCua,
 * PhucSinh and LuckyWild) as methods on the shared Connector. Every method reads its endpoint from
 * the game manager's DomainInfo, reached through either the BDontDestroySingleton<GameManager>
 * instance or the _manager field. It then appends query parameters or builds a Hashtable body and
 * sends the request through the base connector's GET or POST. Responses come back only through the
 * caller's callbacks. Most methods parse the body with Json.NET into a model, while some hand back
 * the raw text. Failure handling differs by method: some call a fail callback, some only log, and
 * some have no catch at all. Nothing is cached between calls, so each call is an independent
 * request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using DraleTiaPlugin.Connector;
using Assets.Scripts.Model.Roulette;
using Assets.Scripts.Model.SoDo;
using Assets.Scripts.Model.Sicbo;
using Assets.Scripts.Model.Event;
using UnityEngine;

using Assets.Scripts.Model.BauCua;
using Assets.Scripts.Model.HiLo;
using Assets.Scripts.Model.MiniPoker;
using Assets.Scripts.Model.PhucSinh;
using Assets.Scripts.Model.TaiXiu;
using Assets.Scripts.Model.LuckyWild;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
        #region SODO
        /// <summary>
        /// Fetches the Sodo jackpot list for one room. The room ID goes into the query, so endpoint
        /// E with room 2 becomes "E/?RoomID=2". The try block wraps both parsing and
        /// CallBackSuccess, so an exception thrown by the caller's own success handler also ends in
        /// CallBackFail. The handler passed after the response handler also reports through
        /// CallBackFail.
        /// </summary>
        public void GetJackpot_API(int roomID, Action<List<SodoJackpot>> CallBackSuccess, Action<string> CallBackFail)
        {
            // The endpoint is read from DomainInfo on every call, so a change to DomainInfo
            // applies from the next request on.
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_GetJackpot_API;
            url = url + "/?RoomID=" + roomID;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    // The whole body must be a JSON array. A JSON object or non-JSON text makes
                    // DeserializeObject throw, and the catch below handles it.
                    List<SodoJackpot> json = JsonConvert.DeserializeObject<List<SodoJackpot>>(response.DataAsText);
                    CallBackSuccess(json);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                CallBackFail("Không thể kết nối được với server!");
            });
        }
        /// <summary>
        /// Fetches Sodo big-win data from the stored endpoint with no query string. Parse or
        /// callback exceptions reach CallBackFail. The delegate after the response handler only
        /// writes a log line and never calls CallBackFail, so on that path the caller gets no
        /// callback.
        /// </summary>
        public void BigWin_GetAPI(int roomID, Action<SodoBigWin> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_BigWin_GetAPI;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    SodoBigWin json = JsonConvert.DeserializeObject<SodoBigWin>(response.DataAsText);
                    CallBackSuccess(json);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Places a Sodo bet by POSTing BetType, LocationID and RoomID from a Hashtable. On success
        /// the parsed step data is passed together with the BetType that was sent, so a caller with
        /// several bets in flight can tell which bet type each reply belongs to.
        /// </summary>
        public void SetBet_API(int BetType, int LocationID, int RoomID, Action<SodoStepBetData, int> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_SetBet_API;
            // The three key strings are sent exactly as written, so they must match the names the
            // server reads. Each key is added once, which matters because Hashtable.Add throws on
            // a duplicate key.
            Hashtable param = new Hashtable();
            param.Add("BetType", BetType);
            param.Add("LocationID", LocationID);
            param.Add("RoomID", RoomID);
            POST(url, param, true, delegate(HTTPResponse response)
            {
                try
                {
                    SodoStepBetData json = JsonConvert.DeserializeObject<SodoStepBetData>(response.DataAsText);
                    // BetType here is the method parameter captured by the closure, not a value
                    // read from the response.
                    CallBackSuccess.Invoke(json, BetType);
                }
                catch
                {
                    CallBackFail("Có lỗi xảy ra, Không thể kết nối được với Server");
                }
            }, delegate
            {
                CallBackFail("Không thể kết nối được với Server");
            });
        }
        /// <summary>
        /// Reads the player's Sodo account data. It takes no parameters and uses the stored
        /// endpoint as is. The delegate after the response handler only logs, so CallBackFail runs
        /// only for parse or callback exceptions.
        /// </summary>
        public void GetAccount_API(Action<SodoGetAccount> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_GetAccount_API;

            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    SodoGetAccount json = JsonConvert.DeserializeObject<SodoGetAccount>(response.DataAsText);
                    CallBackSuccess.Invoke(json);
                }
                catch
                {
                    CallBackFail("Có lỗi xảy ra, Không thể kết nối được với Server");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được với Server");
            });
        }
        /// <summary>
        /// Loads the Sodo top-account list as a JSON array. The request path follows GetJackpot_API
        /// without a room parameter, and the failure delegate only logs.
        /// </summary>
        public void TopAccount_GetAPI(Action<List<SodoTopAccountModel>> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_TopAccount_GetAPI;

            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    List<SodoTopAccountModel> json = JsonConvert.DeserializeObject<List<SodoTopAccountModel>>(response.DataAsText);
                    CallBackSuccess(json);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Loads one page of Sodo statistics. Page 1 gives "E/?page=1". The page value is passed
        /// through unchecked, so zero or negative numbers reach the server unchanged.
        /// </summary>
        public void Statistics_GetAPI(int page, Action<SodoStatisticModel> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_Statistics_GetAPI;
            url = url + "/?page=" + page;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    SodoStatisticModel json = JsonConvert.DeserializeObject<SodoStatisticModel>(response.DataAsText);
                    CallBackSuccess(json);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        public void AccountHistory_GetAPI(int page, Action<SodoHistoryModel> CallBackSuccess, Action<string> CallBackFail)
        {
            // Unlike Statistics_GetAPI, this appends "?page=" with no slash, so page 3 becomes
            // "E?page=3". The final path therefore depends on how the stored endpoint is written.
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.Sodo_AccountHistory_GetAPI + "?page=" + page;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    SodoHistoryModel json = JsonConvert.DeserializeObject<SodoHistoryModel>(response.DataAsText);
                    CallBackSuccess(json);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        #endregion
        #region SICBO

        /// <summary>
        /// Places a Sicbo bet with a GET request. The caller's betting string is appended after
        /// "BettingData=" exactly as given, so the caller must already have put it in a form the
        /// URL and the server accept. Both failure paths report the same fixed message through
        /// callBackFail.
        /// </summary>
        public void Sicbo_SetBet_GetAPI(string databet, Action<SicboBetResponse> callBackSuccess, Action<string> callBackFail)
        {
            // The Sicbo and later regions reach DomainInfo through the _manager field rather than
            // the GameManager singleton used in the Sodo region.
            var url = _manager.DomainInfo.Sicbo_SetBet_GetAPI;
            url = url + "/?BettingData=" + databet;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    SicboBetResponse json = JsonConvert.DeserializeObject<SicboBetResponse>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }

        /// <summary>
        /// Loads the latest Sicbo game results, limited by top. For example, top 20 gives
        /// "E/?top=20". The body must parse as a JSON array.
        /// </summary>
        public void Sicbo_GetGameHistory_GetAPI(int top, Action<List<SicboHistoryAccountResponse>> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Sicbo_GetGameHistory_GetAPI;
            url = url + "/?top=" + top;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    List<SicboHistoryAccountResponse> json = JsonConvert.DeserializeObject<List<SicboHistoryAccountResponse>>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    // Both the parse path and the request-failure path use the same
                    // history-specific message, so the caller cannot tell the two apart.
                    callBackFail("Không lấy được lịch sử chơi!");
                }
            }, delegate
            {
                callBackFail("Không lấy được lịch sử chơi!");
            });
        }

        /// <summary>
        /// Loads the Sicbo jackpot funds as a list from the stored endpoint, with no query string.
        /// </summary>
        public void Sicbo_GetJackpotFunds_GetAPI(Action<List<SicBoGetJackPotResponse>> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Sicbo_GetJackpotFunds_GetAPI;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    List<SicBoGetJackPotResponse> json = JsonConvert.DeserializeObject<List<SicBoGetJackPotResponse>>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }

        /// <summary>
        /// Loads one page of the player's Sicbo history. The page number is appended as "/?page=N",
        /// the same way Statistics_GetAPI does it.
        /// </summary>
        public void Sicbo_GetAccountGameHistory_GetAPI(int page, Action<SicboGameHistoryModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Sicbo_GetAccountGameHistory_GetAPI;
            url = url + "/?page=" + page;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    SicboGameHistoryModel json = JsonConvert.DeserializeObject<SicboGameHistoryModel>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }


        /// <summary>
        /// Loads one page of the Sicbo top-account ranking as a single model, not a list. The page
        /// is appended as "/?page=N".
        /// </summary>
        public void Sicbo_GetTopAccount_GetAPI(int page, Action<SicboTopAccountModel> callBackSuccess, Action<string> callBackFail)
        {
           var url = _manager.DomainInfo.Sicbo_GetTopAccount_GetAPI;
            url = url + "/?page=" + page;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    SicboTopAccountModel json = JsonConvert.DeserializeObject<SicboTopAccountModel>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }

        /// <summary>
        /// Loads the daily Sicbo top list as a JSON array, with no parameters. Each failure path
        /// calls callBackFail with one fixed message.
        /// </summary>
        public void Sicbo_GetTopAccountDaily_GetAPI(Action<List<SicboTopAccountDailyModel>> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Sicbo_GetTopAccountDaily_GetAPI;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    List<SicboTopAccountDailyModel> json = JsonConvert.DeserializeObject<List<SicboTopAccountDailyModel>>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }

        #endregion
        #region Roulette
        /// <summary>
        /// Places a Roulette bet by POST. The whole bet set travels as one string under the key
        /// "locationData", so the caller decides its format and this method does not inspect it.
        /// </summary>
        public void Roulette_Setbet_Post(string databet, Action<RouletteBetResponseModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Roulette_Setbet_Post;
            var hashtable = new Hashtable()
            {
                { "locationData", databet }
            };
            POST(url, hashtable, true, delegate (HTTPResponse response)
            {
                try
                {
                    RouletteBetResponseModel json = JsonConvert.DeserializeObject<RouletteBetResponseModel>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }
        /// <summary>
        /// Loads the last top Roulette results as a list. For example, top 50 gives "E/?top=50".
        /// </summary>
        public void Roulette_GetGameHistory(int top, Action<List<RouletteGameStatisticModel>> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Roulette_GetGameHistory;
            url = url + "/?top=" + top;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    List<RouletteGameStatisticModel> json = JsonConvert.DeserializeObject<List<RouletteGameStatisticModel>>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }
        /// <summary>
        /// Loads one page of the player's Roulette history. The page number is appended as
        /// "/?page=N".
        /// </summary>
        public void Roulette_GetAccountHistory(int page, Action<RouletteAccountHistoryModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Roulette_GetAccountHistory;
            url = url + "/?page=" + page;
            GET(url, true, delegate(HTTPResponse response)
            {
                try
                {
                    RouletteAccountHistoryModel json = JsonConvert.DeserializeObject<RouletteAccountHistoryModel>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }
        
        /// <summary>
        /// Loads the Roulette ranking list from the stored endpoint, with no query string.
        /// </summary>
        public void Roulette_TopAccount(Action<List<RouletteRankModel>> callBackSuccess,
            Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.Roulette_TopAccount;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    List<RouletteRankModel> json = JsonConvert.DeserializeObject<List<RouletteRankModel>>(response.DataAsText);
                    callBackSuccess(json);
                }
                catch
                {
                    callBackFail("Không thể kết nối được với server!");
                }
            }, delegate
            {
                callBackFail("Không thể kết nối được với server!");
            });
        }
        #endregion
        #region HiLo

        /// <summary>
        /// Returns the HiLo top winners as raw response text without parsing it, so the caller
        /// decides how to read it. Bet type 1 with count 10 gives "E/?BetType=1&amp;TopCount=10".
        /// On the failure path only a log line is written and the callback is not invoked.
        /// </summary>
        public void GetTopWinnersHiLo(int betType, int topCount, Action<string> callback)
        {
            string url = _manager.DomainInfo.GetTopWinnersHiLo + "/?" + 
                         "BetType=" + betType + 
                         "&TopCount="+ topCount;
            GET(url, true, delegate(HTTPResponse response)
            {
                callback(response.DataAsText);

            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Loads an HiLo event leaderboard. All three values are strings appended as given, with no
        /// slash before the query, for example "E?EventType=T&amp;EventDate=D&amp;TopCount=10".
        /// Only the parse path reaches CallBackFail; the request-failure delegate only logs.
        /// </summary>
        public void GetTopEventHiLo(string eventType, string EventDate, string topcount, Action<List<TopEventHiLoModel>> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetTopEventHiLo;
            url += "?EventType=" + eventType +
                   "&EventDate=" + EventDate +
                   "&TopCount=" + topcount;
            GET(url, true, delegate (HTTPResponse response)
            {
                try
                {
                    List<TopEventHiLoModel> json = JsonConvert.DeserializeObject<List<TopEventHiLoModel>>(response.DataAsText);
                    CallBackSuccess.Invoke(json);
                }
                catch
                {
                    // If parsing fails but the server did send text, that text is passed through
                    // convertMessenger before it reaches CallBackFail, so a message from the
                    // server can reach the caller. An empty or null body gets the fixed message
                    // instead.
                    if (!string.IsNullOrEmpty(response.DataAsText))
                        CallBackFail(convertMessenger(response.DataAsText));
                    else
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Returns the player's HiLo history as raw text, with the same query form and failure
        /// logging as GetTopWinnersHiLo.
        /// </summary>
        public void GetHistoryHiLo(int betType, int topCount, Action<string> callback)
        {
            string url = _manager.DomainInfo.GetAccountHistoryHiLo + "/?" +
                         "BetType=" + betType +
                         "&TopCount=" + topCount;
            GET(url, true, delegate(HTTPResponse response)
            {
                callback(response.DataAsText);
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        #endregion
        #region MiniPoker

        /// <summary>
        /// Loads the MiniPoker top winners. Parsing happens directly in the response handler
        /// without a catch, so callBack runs only when the body parses. A DeserializeObject
        /// exception propagates out of the response delegate instead of reaching any callback.
        /// </summary>
        public void GetTopWinnersMiniPoker(int betType, int topCount, Action<List<MiniPokerTopWinnerModel>> callBack)
        {
            string url = _manager.DomainInfo.GetTopWinnersMiniPoker + "/?" +
                         "BetType=" + betType +
                         "&TopCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<MiniPokerTopWinnerModel>>(response.DataAsText));
                
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Loads the player's MiniPoker history, with the same query form and the same uncaught
        /// parsing as GetTopWinnersMiniPoker.
        /// </summary>
        public void GetAccountHistoryMiniPoker(int betType, int topCount, Action<List<MiniPokerAccountHistory>> callBack)
        {
            string url = _manager.DomainInfo.GetAccountHistoryMiniPoker + "/?" +
                         "BetType=" + betType +
                         "&TopCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<MiniPokerAccountHistory>>(response.DataAsText));
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Reads the player's joker count by POSTing an empty Hashtable. The failure delegate is
        /// null, so nothing in this method runs when the request itself fails. Parse errors only
        /// produce a log line, and the callback is never told about them.
        /// </summary>
        public void GetAccountJoker(Action<MiniPokerJokerCount> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetAccountJoker;
            var hashtable = new Hashtable();
            POST(url, hashtable, true, delegate (HTTPResponse response)
            {
                try
                {

                    MiniPokerJokerCount json = JsonConvert.DeserializeObject<MiniPokerJokerCount>(response.DataAsText);
                    callback(json);
                    // The raw body is logged after the callback, so an exception thrown by the
                    // callback skips this log and goes to the catch.
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }
        /// <summary>
        /// Loads golden-ticket event data for a date. The date text follows the stored endpoint
        /// directly, with nothing between them, so the endpoint must already end with whatever key
        /// or separator comes before the date. The body is null and there is no failure delegate.
        /// </summary>
        public void GetEventGoldenTicket(string date, Action<List<MiniPokerEventTicket>> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetEventGoldenTicketMiniPoker;
            POST(url + date, null, true, delegate (HTTPResponse response)
            {
                try
                {

                    List<MiniPokerEventTicket> json = JsonConvert.DeserializeObject<List<MiniPokerEventTicket>>(response.DataAsText);
                    callback(json);
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }

        /// <summary>
        /// Loads event result tickets for a date, using the same direct URL-plus-date form, null
        /// body and log-only error handling as GetEventGoldenTicket.
        /// </summary>
        public void GetEventResultTicket(string date, Action<List<MiniPokerEventTicket>> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetEventResultTicketMiniPoker;
            POST(url + date, null, true, delegate (HTTPResponse response)
            {
                try
                {

                    List<MiniPokerEventTicket> json = JsonConvert.DeserializeObject<List<MiniPokerEventTicket>>(response.DataAsText);
                    callback(json);
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }
        /// <summary>
        /// Loads the ticket chart for a date as a list, using the same URL-plus-date pattern and
        /// log-only handling.
        /// </summary>
        public void GetEventTicketChart(string date, Action<List<MiniPokerEventTicketChart>> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetTicketChartMiniPoker;
            POST(url + date, null, true, delegate (HTTPResponse response)
            {
                try
                {

                    List<MiniPokerEventTicketChart> json = JsonConvert.DeserializeObject<List<MiniPokerEventTicketChart>>(response.DataAsText);
                    callback(json);
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }
        /// <summary>
        /// Loads the player's own tickets for a date as a single MyTicketModel rather than a list.
        /// Errors are only logged.
        /// </summary>
        public void GetEventAccountTicket(string date, Action<MyTicketModel> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetAccountTicketMinipoker;
            POST(url + date, null, true, delegate (HTTPResponse response)
            {
                try
                {

                    MyTicketModel json = JsonConvert.DeserializeObject<MyTicketModel>(response.DataAsText);
                    callback(json);
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }
        #endregion
        #region BAUCUA

        /// <summary>
        /// Returns the player's BauCua history as raw text. The query is built as
        /// "E/?BetType=N&amp;TopCount=M", and the failure path only logs.
        /// </summary>
        public void GetHistoryBauCua(int betType, int topCount, Action<string> callback)
        {
            string url = _manager.DomainInfo.GetAccountHistoryCrabFish + "/?" +
                         "BetType=" + betType +
                         "&TopCount=" + topCount;
            GET(url, true, delegate(HTTPResponse response)
            {
                callback(response.DataAsText);
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Returns the daily BauCua top winners as raw text, using the same query form and
        /// logging-only failure as GetHistoryBauCua.
        /// </summary>
        public void GetRankBauCua(int betType, int topCount, Action<string> callback)
        {
            string url = _manager.DomainInfo.GetTopDailyWinnersCrabFish + "/?" +
                         "BetType=" + betType +
                         "&TopCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callback(response.DataAsText);
            }, delegate
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        /// <summary>
        /// Loads an event ranking. The date follows the stored endpoint directly and
        /// "&amp;TopCount=" comes after it, so endpoint plus date must already start the query
        /// string. Endpoint E, date D and count 10 give "E" + "D" + "&amp;TopCount=10".
        /// </summary>
        public void GetEventRankBauCua(string date,int topCount, Action<List<BauCuaEventRankModel>> callback)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetEventRankCrabFish;
            POST(url + date+ "&TopCount=" + topCount, null, true, delegate (HTTPResponse response)
            {
                try
                {

                    List<BauCuaEventRankModel> json = JsonConvert.DeserializeObject<List<BauCuaEventRankModel>>(response.DataAsText);
                    callback(json);
                    Debug.Log("data:" + response.DataAsText);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }
        #endregion

        #region PhucSinh

        /// <summary>
        /// Loads the PhucSinh top winners. This region uses lower-case keys and no slash, so bet
        /// type 2 with count 20 gives "E?betType=2&amp;topCount=20". Parsing has no catch, so a
        /// malformed body throws inside the response delegate.
        /// </summary>
        public void GetTopWinnerPhucSinh(int betType, int topCount, Action<List<PhucSinhTopWinData>> callBack)
        {
            string url = _manager.DomainInfo.GetTopWinnerPhucSinh + "?betType=" + betType + "&topCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<PhucSinhTopWinData>>(response.DataAsText));
            }, delegate
            {
                Utils.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Loads the player's PhucSinh history using the same query form and uncaught parsing as
        /// GetTopWinnerPhucSinh. The failure path only writes through Utils.Log.
        /// </summary>
        public void GetAccountHistoryPhucSinh(int betType, int topCount, Action<List<PhucSinhHistoryData>> callBack)
        {
            string url = _manager.DomainInfo.GetAccountHistoryPhucSinh + "?betType=" + betType + "&topCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<PhucSinhHistoryData>>(response.DataAsText));
            }, delegate
            {
                Utils.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        #endregion

        #region LuckyWild

        /// <summary>
        /// Loads the LuckyWild ranking, built as "E?betType=N&amp;topCount=M". Parsing is uncaught,
        /// the same as in the PhucSinh methods, and the failure path only writes through Utils.Log.
        /// </summary>
        public void GetTopAccountLuckyWild(int betType,int topCount, Action<List<LWRankModel>> callBack)
        {
            string url = _manager.DomainInfo.GetTopAccountLuckyWild + "?betType=" + betType + "&topCount=" + topCount;
            GET(url, true, delegate (HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<LWRankModel>>(response.DataAsText));
            }, delegate
            {
                Utils.Log("Không thể kết nối được tới máy chủ!");
            });
        }
        #endregion
    }
}

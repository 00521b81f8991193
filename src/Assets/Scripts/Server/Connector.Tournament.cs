/*
 * Wraps the HTTP endpoints for lottery, jackpot, tournament and poker tournament data as methods
 * of the partial Connector class. Most methods build a URL from an address on _manager.DomainInfo
 * plus query parameters. They pass it to the inherited GET with a response handler and an error
 * handler, then use Json.NET to turn the response body into a model for the caller's callback.
 * Most handlers skip the callback when the body is empty, so the caller gets no call at all rather
 * than a null result. The last four methods instead send a Hashtable of parameters through
 * RequestProcess and pass the ResponseData callback straight to it. _manager and its DomainInfo
 * must be set before any GET-based method runs, and only GetJackpotInfo checks for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.HangvangTour;
using Assets.Scripts.Model.Tournament.PokerTournament;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Assets.Scripts.Model.XoSo;
using BestHTTP;
using CytaLor;
using Newtonsoft.Json;
using DraleTiaPlugin.Connector;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
        #region Xoso

        /// <summary>
        /// Fetches the lottery bet types for one area and hands the deserialized list to the
        /// callback; nothing is returned, because the result arrives later through the response
        /// handler.
        /// </summary>
        public void GetBetType(int areaId, Action<List<LotteryBetType>> callback)
        {
            // The area id is joined with a bare "=", so LotteryBetTypeUrl must already end with a
            // query key; with areaId 5 the request goes to LotteryBetTypeUrl followed by "=5".
            GET(_manager.DomainInfo.LotteryBetTypeUrl + "=" + areaId, true, response =>
            {
                // An empty body leaves the callback uncalled, so callers should not wait on it to
                // clear a loading state; a connection error instead shows a message through the
                // GameManager singleton.
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<LotteryBetType>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3f));
        }

        /// <summary>
        /// Takes no parameters, so the lottery bet list the server returns depends only on the
        /// session that GET sends with the request.
        /// </summary>
        public void GetBetOfAccount(Action<List<LotteryBetOfAccount>> callback)
        {
            GET(_manager.DomainInfo.LotteryBetOfAccountUrl, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<LotteryBetOfAccount>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3f));
        }

        #endregion

        #region Jackpot

        /// <summary>
        /// Unlike the other methods here, it returns no data through a callback and reports the
        /// result to _manager.GetJackpotSuccess.
        /// </summary>
        public void GetJackpotInfo()
        {
            // This guard lets the method be called before the manager or its domain info is ready;
            // the call is then silently skipped rather than throwing.
            if (_manager == null || _manager.DomainInfo == null)
                return;
            GET(_manager.DomainInfo.JackpotInfoUrl, true, response =>
            {
                try
                {
                    // The body is deserialized without an emptiness check, so an empty or
                    // malformed body goes through either the null result or the catch below.
                    _manager.GetJackpotSuccess(JsonConvert.DeserializeObject<JackpotInfo>(response.DataAsText));
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, not the stack trace, so a parse
                    // failure shows up in the Unity log as a single line.
                    Debug.LogError(e.Message);
                    // Passing null keeps the manager informed even when the JSON cannot be parsed,
                    // so it can clear or reset its jackpot display instead of waiting.
                    _manager.GetJackpotSuccess(null);
                }

            }, () => Debug.Log("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Returns the most recent jackpot wins through the callback; topCount goes into the query
        /// unchanged, so with topCount 10 the URL ends in "?TopCount=10".
        /// </summary>
        public void GetJacpotHistory(int topCount, Action<List<JackpotHistory>> callback)
        {
            // A connection failure here is only written to the Unity log, so the user sees no
            // message and the callback never fires.
            GET(_manager.DomainInfo.JackpotHistoryUrl + "?TopCount=" + topCount, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<JackpotHistory>>(response.DataAsText));
                }
            }, () => Debug.Log("Không thể kết nối được tới máy chủ!"));
        }

        #endregion

        #region Tournament

        /// <summary>
        ///     Lấy jackpot màn chính
        /// </summary>
        public void GetJackpotTournament(Action<long> callback)
        {
            // The body is read as a bare JSON number and turned into a long, so the endpoint is
            // expected to return just the jackpot amount rather than an object.
            GET(_manager.DomainInfo.TourJackpotUrl, false, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<long>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3f));
        }

        /// <summary>
        ///     Lấy jackpot màn Multi
        /// </summary>
        public void GetJackpotMultiTournament(Action<long> callback)
        {
            // Same flow as GetJackpotTournament, but against the multi-room jackpot address; the
            // second argument to GET is false here, as it is in the single-room variant.
            GET(_manager.DomainInfo.TourJackpotMultiUrl, false, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<long>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3f));
        }

        /// <param name="roomId">Cấp độ phòng</param>
        public void GetRoomInfo(ETourGame gameId, ETourType roomId,
            Action<List<MultiRoomInfo>> callback)
        {
            // The enums are cast to byte before being joined, so the server receives their numeric
            // values; for example gameId 2 and roomId 1 give "?gameId=2&roomid=1".
            GET(
                _manager.DomainInfo.TourMultiRoomInfoUrl + "?gameId=" + (byte)gameId + "&roomid=" + (byte)roomId,
                false,
                response => { callback(JsonConvert.DeserializeObject<List<MultiRoomInfo>>(response.DataAsText)); },
                () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ", 3f));
        }

        /// <summary>
        ///     Lấy lịch sử đấu trường phòng thường
        /// </summary>
        public void GetAccountHistoryVqrTour(int page, Action<TourAccountHistory> callback)
        {
            // Pages are requested by number with no bounds check; the TourAccountHistory model
            // decides how paging data comes back.
            GET(_manager.DomainInfo.TourAccountHistoryVqrUrl + "?page=" + page, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     /lịch sử đấu trường phòng multi
        /// </summary>
        public void GetAccountHistoryVqrMultiTour(int page, Action<TourAccountHistory> callback)
        {
            // Shares the flow and the TourAccountHistory result type with
            // GetAccountHistoryVqrTour; only the base address differs.
            GET(_manager.DomainInfo.TourAccountHistoryVqrMultiUrl + "?page=" + page, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lịch sử sâm truyền phòng thường
        /// </summary>
        public void GetAccountHistoryStTour(int page, Action<TourAccountHistory> callback)
        {
            // Sends the same page query as the other account-history calls, so any change to the
            // paging parameter must be made in all four of them.
            GET(_manager.DomainInfo.TourAccountHistoryStUrl + "?page=" + page, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///  /Lịch sử sâm truyền phòng multi
        /// </summary>
        public void GetAccountHistoryStMultiTour(int page, Action<TourAccountHistory> callback)
        {
            // A failed connection shows the same message through the GameManager singleton as the
            // other account-history calls.
            GET(_manager.DomainInfo.TourAccountHistoryStMultiUrl + "?page=" + page, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lấy dánh sách tin nhấn
        /// </summary>
        public void GetNotifyTour(Action<List<TourAccountNotify>> callback)
        {
            // The notification list takes no parameters and is requested with false as the second
            // GET argument, like the jackpot totals.
            GET(_manager.DomainInfo.TourAccountNotifyUrl, false, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<TourAccountNotify>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lấy chi tiết 1 giải đấu
        /// </summary>
        public void GetDetailSessionTour(long sessionId, Action<List<TourGameDetailModel>> callback)
        {
            // Uses the query key "gameSessionID" with an upper-case ID, while the room-view calls
            // below use "gameSessionId"; each is kept as the endpoints are called.
            GET(_manager.DomainInfo.TourDetailSessionUrl + "?gameSessionID=" + sessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lấy thông tin phòng
        /// </summary>
        /// <param name="isVqr">Nếu là vqr thì true, st false</param>
        public void GetTourViewRoom(long sessionId, Action<TourGameViewModel> callback, bool isVqr = true)
        {
            // isVqr defaults to true, so callers that leave it out always get the Vqr view; pass
            // false to read the St room instead.
            var url = isVqr ? _manager.DomainInfo.TourGameViewVqrUrl : _manager.DomainInfo.TourGameViewStUrl;
            GET(url + "?gameSessionId=" + sessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourGameViewModel>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lấy thông tin phòng mode 10
        /// </summary>
        public void GetTourViewRoomMode10(long sessionId, Action<TourGameViewModel> callback, bool isHv = true)
        {
            // The flag is named isHv here but selects the Vqr mode-10 address when true and the St
            // mode-10 address when false.
            var url = isHv ? _manager.DomainInfo.TourGameViewVqrMode10Url : _manager.DomainInfo.TourGameViewStMode10Url;
            GET(url + "?gameSessionId=" + sessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourGameViewModel>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Fail to connect!", 3f));
        }

        /// <summary>
        ///     Lấy top player
        /// </summary>
        public void GetTopPlayerTour(long sessionId, Action<List<DataUser>> callback, bool isVqr = true)
        {
            // Picks the Vqr or St top-player address the same way GetTourViewRoom picks its view
            // address, so both calls for one room should get the same flag.
            var url = isVqr ? _manager.DomainInfo.TourGetTopPlayerVqrUrl : _manager.DomainInfo.TourGetTopPlayerStUrl;
            GET(url + "?gameSessionId=" + sessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<DataUser>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3));
        }

        /// <summary>
        ///     Lấy lịch sử ingame
        /// </summary>
        public void GetHistoryIngameVqrTour(int page, long gameSessionId, bool isMulti, Action<TourVqrIngameHistory> callback)
        {
            // isMulti chooses between the multi-room and normal in-game history addresses; both
            // take the page and the session id in the same query.
            var url = isMulti
                ? _manager.DomainInfo.TourIngameHistoryVqrMulti
                : _manager.DomainInfo.TourIngameHistoryVqr;
            // For example page 2 and session 900 give "?page=2&gameSessionID=900" after the chosen
            // address.
            GET(url + "?page=" + page + "&gameSessionID=" + gameSessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourVqrIngameHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3));
        }

        public void GetHistoryIngameStTour(int page, long gameSessionId, bool isMulti, Action<StIngameHistory> callback)
        {
            // Mirrors GetHistoryIngameVqrTour, but the result is deserialized into
            // StIngameHistory, so the two endpoints return differently shaped data.
            var url = isMulti ? _manager.DomainInfo.TourIngameHistoryStMulti : _manager.DomainInfo.TourIngameHistorySt;
            GET(url + "?page=" + page + "&gameSessionID=" + gameSessionId, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<StIngameHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3));
        }

        /// <summary>
        ///     Lịch sử jackpot trả thưởng
        /// </summary>
        public void GetHistoryJackpotTour(int page, Action<TourJackpotHistory> callback)
        {
            // Jackpot payout history is paged like the account history, but it is requested with
            // false as the second GET argument.
            GET(_manager.DomainInfo.TourGetJackpotHistory + "?page=" + page, false, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<TourJackpotHistory>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f));
        }

        /// <summary>
        ///     Lấy vé miễn phí
        /// </summary>
        public void GetFreeTicketTour(Action<List<TourFreeTicketModel>> callback)
        {
            // The free tickets come back as a list, and an empty body means the callback is never
            // invoked.
            GET(_manager.DomainInfo.TourFreeTicketUrl, true, response =>
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<TourFreeTicketModel>>(response.DataAsText));
                }
            }, () => BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f));
        }

        #endregion

        #region Tour Poker

        /// <summary>
        ///     Lịch sử tham gia giải đấu
        /// </summary>
        public void GetAccountHistoryPoker(int page, int pageSize, Action<List<PokerHistoryDetail>> callback)
        {
            // The poker calls build their URLs with string interpolation and send both page and
            // page size; page 1 with pageSize 10 gives "?page=1&PageSize=10".
            GET($"{_manager.DomainInfo.PokerAccountHistoryUrl}?page={page}&PageSize={pageSize}",
                true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // Only the Results list of the PokerPlayerHistory wrapper reaches the
                        // callback, so the other fields of the wrapper are dropped.
                        callback(JsonConvert.DeserializeObject<PokerPlayerHistory>(response.DataAsText).Results);
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy thông tin trong phòng
        /// </summary>
        public void GetPokerRoomDetail(long tournamentId, Action<PokerGameViewDetail> callback)
        {
            // The tournament id is sent as TournamentID, and a failed connection is only logged,
            // as with all the poker calls.
            GET($"{_manager.DomainInfo.PokerDetailSessionUrl}?TournamentID={tournamentId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<PokerGameViewDetail>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy danh sách giải đấu Vip
        /// </summary>
        public void GetPokerRoomVip(Action<TournamentVip> callback)
        {
            // No query parameters are added, so the returned VIP tournament list depends only on
            // the server and the request session.
            GET(_manager.DomainInfo.PokerTournamentVipUrl, true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<TournamentVip>(response.DataAsText));
                    }
                }, () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy thông tin giải đấu VIP
        /// </summary>
        public void GetPokerRoomVipDetail(long tournamentId, Action<TournamentVipInfo> callback)
        {
            // Reads the details of one VIP tournament; pair it with GetPokerTopPlayerVip, which
            // takes the same tournament id.
            GET($"{_manager.DomainInfo.PokerTournamentVipDetailUrl}?TournamentID={tournamentId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<TournamentVipInfo>(response.DataAsText));
                    }
                }, () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy danh sách top player giải đấu VIP
        /// </summary>
        public void GetPokerTopPlayerVip(long tournamentId, Action<List<Ranking>> callback)
        {
            // The VIP ranking is returned as a plain list of Ranking entries with no paging
            // parameters.
            GET($"{_manager.DomainInfo.PokerTopPlayerVipUrl}?TournamentID={tournamentId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<List<Ranking>>(response.DataAsText));
                    }
                }, () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy danh sách giải jackpot nhiều nhất (có phân trang)
        /// </summary>
        public void GetJackPotHistoryPoker(int page, int pageSize, Action<PokerJackpotData> callback)
        {
            // The Page and PageSize keys are capitalised here, while GetAccountHistoryPoker sends
            // a lower-case "page"; each endpoint keeps its own form.
            GET($"{_manager.DomainInfo.PokerJackPotHistoryUrl}?Page={page}&PageSize={pageSize}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<PokerJackpotData>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy danh sách top player đấu trường (có phân trang)
        /// </summary>
        /// <param name="ingame">Kiểm tra trận ingame hay đã kết thúc</param>
        public void GetTopPlayerPoker(long tournamentId, Action<PokerTopPlayer> callback, bool ingame = false,
            int page = 1, int pageSize = 6)
        {
            // A bool interpolated into a string becomes "True" or "False", so with tournament 42
            // and the defaults the query is "?TournamentID=42&ingame=False&Page=1&PageSize=6".
            GET(
                $"{_manager.DomainInfo.PokerTopPlayerUrl}?TournamentID={tournamentId}&ingame={ingame}&Page={page}&PageSize={pageSize}",
                true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<PokerTopPlayer>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy danh sách giải đấu đang diễn ra
        /// </summary>
        public void GetCurrentSessionPoker(int gameId, Action<List<TournamentSession>> callback, int roomId = 0)
        {
            // roomId defaults to 0 and is always sent, so calls that leave it out still send
            // "roomId=0" rather than omitting the key.
            GET($"{_manager.DomainInfo.PokerCurrentSessionUrl}?gameId={gameId}&roomId={roomId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<List<TournamentSession>>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy lịch sử top giải đấu
        /// </summary>
        public void GetChartsPoker(int type, string date, int page, int pageSize, Action<List<TournamentCharts>> callback)
        {
            // The date string goes into the URL exactly as given, so the caller has to supply it
            // in the form the charts endpoint reads.
            GET($"{_manager.DomainInfo.PokerChartsUrl}?type={type}&date={date}&Page={page}&PageSize={pageSize}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // The response is wrapped in TournamentChartsData, and only its Data list
                        // is passed on.
                        var data = JsonConvert.DeserializeObject<TournamentChartsData>(response.DataAsText);
                        // Checking the wrapper for null stops a body such as "null" from throwing
                        // when Data is read; in that case the callback is skipped.
                        if (data != null)
                        {
                            callback(data.Data);
                        }
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy lịch sử chi tiết person
        /// </summary>
        public void GetChartsDetailPoker(long accountId, string tourData, int page, int pageSize,
            Action<List<TournamentChartDetail>> callback)
        {
            // tourData is inserted verbatim as TourData next to the account id, so it carries
            // whatever value the charts list supplied for that row.
            GET(
                $"{_manager.DomainInfo.PokerChartsDetailUrl}?AccountID={accountId}&TourData={tourData}&Page={page}&PageSize={pageSize}",
                true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // Uses the same wrapper-and-null-check pattern as GetChartsPoker, so a
                        // null wrapper skips the callback rather than passing null.
                        var data = JsonConvert.DeserializeObject<TournamentChartDetailData>(response.DataAsText);
                        if (data != null)
                        {
                            callback(data.Data);
                        }
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy tổng jackpot poker
        /// </summary>
        public void GetJackpotPoker(Action<long> callback)
        {
            // Passes null where the other methods pass an error handler, so this call adds no
            // message or log of its own when the request fails.
            GET(_manager.DomainInfo.PokerJackpotUrl, false,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // Only the JackPot field of the lobby model is returned, so the callback
                        // receives a plain long, as the tournament jackpot calls do.
                        callback(JsonConvert.DeserializeObject<PokerLobbyJackpot>(response.DataAsText).JackPot);
                    }
                }, null);
        }

        /// <summary>
        ///     Lấy lịch sử giải đấu
        /// </summary>
        public void GetHistoryPoker(int betValue, int status, int type, int page, int pageSize,
            Action<List<TournamentSession>> callback)
        {
            // All five filters are always sent, including zero values, so the server sees the
            // exact numbers the caller passes.
            GET(
                $"{_manager.DomainInfo.PokerTourHistoryUrl}?BetValue={betValue}&Status={status}&Type={type}&Page={page}&PageSize={pageSize}",
                true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // The TournamentHistory wrapper is unwrapped to its Data list before the
                        // callback, with no null check on the wrapper.
                        callback(JsonConvert.DeserializeObject<TournamentHistory>(response.DataAsText).Data);
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy thông tin giải đấu
        /// </summary>
        public void GetTournamentInfo(long tournamentId, Action<TournamentSession> callback)
        {
            // Only TourInfo of the TournamentInfoDetail response is passed on; it has the same
            // TournamentSession type as the entries of the current-session list.
            GET($"{_manager.DomainInfo.PokerTourInfoUrl}?TournamentID={tournamentId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        // Because the result is a TournamentSession, the same display code can be
                        // used for a single tournament and for the session lists.
                        callback(JsonConvert.DeserializeObject<TournamentInfoDetail>(response.DataAsText).TourInfo);
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Kiểm tra player đã đăng kí hay chưa
        /// </summary>
        public void GetPlayerRegistered(long tournamentId, int roomId, Action<PlayerRegister> callback)
        {
            // Both the tournament id and the room id are needed to check registration, and the
            // PlayerRegister model carries the answer.
            GET($"{_manager.DomainInfo.PokerCheckRegisteredUrl}?TournamentID={tournamentId}&roomId={roomId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<PlayerRegister>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        /// <summary>
        ///     Lấy thông tin người chơi đấu trường
        /// </summary>
        public void GetPokerProfile(long accountId, Action<PokerTournamentProfile> callback)
        {
            // The profile is looked up by accountID, so it can be read for any player and not only
            // the one logged in.
            GET($"{_manager.DomainInfo.PokerTourProfileUrl}?accountID={accountId}", true,
                response =>
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callback(JsonConvert.DeserializeObject<PokerTournamentProfile>(response.DataAsText));
                    }
                },
                () => Debug.Log("Cannot connect to server!"));
        }

        #endregion

        /// <summary>
        /// Unlike GetJacpotHistory above, this goes through RequestProcess with an address from
        /// FishHunterApiConfig, and the raw ResponseData reaches the callback without
        /// deserialization.
        /// </summary>
        public void GetJackpotHistory(Action<CytaLor.ResponseData> callBack = null)
        {
            // The Hashtable stays empty, so the request carries no parameters beyond whatever
            // RequestProcess adds itself.
            Hashtable parms = new Hashtable();
            // The third argument is true here and false in the other three RequestProcess calls in
            // this file.
            RequestProcess(CytaLor.FishHunterApiConfig.Instance.apiUrlConfig.GET_JACKPOT_HISTORY, parms, true, callBack);
        }

        /// <summary>
        ///     Lấy dữ liệu của game
        /// </summary>
        public void GetGameData(Action<ResponseData> callBack = null)
        {
            // callBack may be left null by default, and RequestProcess receives it as is.
            Hashtable parms = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_GAME_DATA_URL, parms, false, callBack);
        }

        /// <summary>
        /// Sends the client type and the requested server to GET_IP_SERVER so the reply can name
        /// the address to connect to.
        /// </summary>
        public void GetIPServer(global::Common.Models.Message.SOURCEID clientType,SERVER_CONNECT serverConnect, Action<ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            // The keys "clientType" and "Server" hold the enum values themselves, so
            // RequestProcess decides how they are written into the request.
            parms.Add("clientType", clientType);
            parms.Add("Server", serverConnect);
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_IP_SERVER, parms, false, callBack);
        }

        /// <summary>
        /// Asks CONFIG_URL for the API address settings, sending only the client's version code.
        /// </summary>
        public void GetUrlAPI(Action<ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            // The version code comes from CytaLor.Config, so the configuration returned depends on
            // the build making the request.
            parms.Add("Version", CytaLor.Config.Version_code);
            RequestProcess(CytaLor.Config.CONFIG_URL, parms, false, callBack);
        }
    }
}

/*
 * Wraps the server calls for transfers, phone top-up, slot game history, statistics and jackpot
 * lists, the VIP and regular wheel spins, and lottery betting. Each method builds an address from
 * the domain settings on _manager or the GameManager singleton, sends it through the base
 * connector's GET or POST, and turns the response text into a typed model with Newtonsoft.Json
 * before passing it to a callback. The notify-list calls first extract the "lst" field with
 * SimpleJSON. Failure handling differs by method: some forward a message to a fail callback, some
 * only log, and several skip the callback when the body is empty. The Ocean calls read
 * GameManager.CurGame when they are called to choose between two sets of addresses.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Model;
using Assets.Scripts.Model.NapTieu.TieuNormelor;
using Assets.Scripts.MiniGame.XoSo;
using Assets.Scripts.Model.VipVQmm;
using Assets.Scripts.Model.VQMM;
using Assets.Scripts.Model.XoSo;
using BestHTTP;
using Newtonsoft.Json;
using Normelor;
using Normelor.Slot;
using Normelor.Slot.Dancing;
using Normelor.Slot.Olympia;
using Normelor.Slot.Ocean;
using Normelor.Slot.VuongQuocNormelor;
using DraleTiaPlugin.Connector;
using UnityEngine;
using SimpleJSON;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
        public void TransferNormelorToGo(string goAmount, string userCaptcha,
          Action<ResponseModel> callbackSuccess,
          Action<string> callbackFail)
        {
            // Sends the user's typed captcha together with the connector's _captcha field under
            // "verify". Whatever _captcha holds when this method is called is what gets posted.
            var data = new System.Collections.Hashtable
            {
                {"GoAmount", goAmount},
                {"captcha", userCaptcha},
                {"verify", _captcha}
            };
            var url = GameManager.GameConfig.DomainConfig.TransferNormelorToGo;
            POST(url, data, true, response =>
            {
                try
                {
                    var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                    // Success requires a strictly positive status. For example, status 1 reaches
                    // callbackSuccess, while 0 or -1 gets the fixed retry message.
                    if (responseModel.ResponseStatus > 0)
                    {
                        callbackSuccess(responseModel);
                    }
                    else
                    {
                        callbackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                    }
                }
                catch
                {
                    // This catch also covers exceptions thrown inside callbackSuccess, so a
                    // throwing success handler leads to callbackFail as well. A body of "null"
                    // deserializes to null, and reading ResponseStatus then throws, which ends up
                    // here. A non-empty body goes through convertMessenger; an empty one gets the
                    // connection message.
                    if (!String.IsNullOrEmpty(response.DataAsText))
                        callbackFail(convertMessenger(response.DataAsText));
                    else
                        callbackFail("Không thể kết nối được tới máy chủ!");
                }
            }, () =>
            {
                // Transport-level failure handler. It reports the same text as an empty response
                // body.
                callbackFail("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Requests a phone credit top-up. Unlike TransferNormelorToGo, a ResponseStatus of zero
        /// counts as success here, so the caller receives both zero and positive statuses. The
        /// one-time code step follows in ConfirmTopupTelco.
        /// </summary>
        public void TopupTelco(long amount, String mobile, string telcoCode, int topupType, string userCaptcha, Action<TopupTelcoResponse> callBackSuccess, Action<string> callBackFail)
        {
            var data = new System.Collections.Hashtable
            {
                {"Amount", amount},
                {"Mobile", mobile},
                {"TelcoCode", telcoCode},
                {"TopupType", topupType},
                {"captcha", userCaptcha},
                {"verify", _captcha}
            };
            var url = GameManager.GameConfig.DomainConfig.TopupTelco;
            POST(url, data, true, response =>
            {
                try
                {
                    var responseModel = JsonConvert.DeserializeObject<TopupTelcoResponse>(response.DataAsText);
                    // Because the test is >= 0, a status of 0 counts as success here, unlike the
                    // transfer call above.
                    if (responseModel.ResponseStatus >= 0)
                    {
                        callBackSuccess(responseModel);
                    }
                    else
                    {
                        callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                    }
                }
                catch
                {
                    // When the body is empty, or the transport fails, the caller receives the
                    // pending-transaction message rather than the connection message used by
                    // TransferNormelorToGo.
                    if (!String.IsNullOrEmpty(response.DataAsText))
                        callBackFail(convertMessenger(response.DataAsText));
                    else
                        callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                }
            }, () => { callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!"); });
        }

        /// <summary>
        /// Checks no status. Any response that parses has its text field passed to callBackSuccess.
        /// A null model or unparsable JSON throws and falls into the catch below.
        /// </summary>
        public void ConfirmTopupTelco(string otp, string otpType, Action<String> callBackSuccess,
          Action<String> callBackFail)
        {
            var data = new System.Collections.Hashtable
            {
                {"otp", otp},
                {"OtpType", otpType}
            };
            var url = GameManager.GameConfig.DomainConfig.ConfirmTopupTelco;
            POST(url, data, true, response =>
            {
                try
                {
                    var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                    callBackSuccess(responseModel.text);
                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                        callBackFail(convertMessenger(response.DataAsText));
                    else
                        callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                }
            }, () => { callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!"); });
        }

        /// <summary>
        /// Hands back the raw response text without parsing it. On transport failure it only logs,
        /// so the callback is never invoked.
        /// </summary>
        public void GetHistorySt(int page, Action<string> callback)
        {
            // The address takes the form base + "/?page=N"; for page 2 that is ".../?page=2".
            var url = _manager.DomainInfo.ST_GetAccountHistory + "/" + $"?page={page}";
            GET(url, true, response => { callback.Invoke(response.DataAsText); }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetStatisticSt(int page, int type, Action<string> callback)
        {
            // A type of -1 selects the jackpot address with no type parameter. Any other value
            // uses the KhoBau_Khac address and appends it; for example, page 1 and type 3 give
            // ".../?page=1&type=3".
            var url = type != -1
              ? _manager.DomainInfo.ST_Statistic_KhoBau_Khac + "/" + $"?page={page}" + "&type=" + type
              : _manager.DomainInfo.ST_Statistic_Jackpot + "/" + $"?page={page}";
            GET(url, true, response => { callback.Invoke(response.DataAsText); }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetHistoryOLP(int page, Action<Normelor.Slot.Olympia.HistoryModel> callback)
        {
            var url = _manager.DomainInfo.OLP_GetAccountHistory + "/" + $"?page={page}";
            // There is no try/catch here. A parse exception escapes the response handler, and the
            // callback is not called.
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Olympia.HistoryModel>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetStatisticOLP(int page, int type, Action<Normelor.Slot.Olympia.StatisticModel> callback)
        {
            var url = type != -1
              ? _manager.DomainInfo.OLP_Statistic_KhoBau_Khac + "/" + $"?page={page}" + "&type=" + type
              : _manager.DomainInfo.OLP_Statistic_Jackpot + "/" + $"?page={page}";
            GET(url, true, response =>
            {
                callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Olympia.StatisticModel>(response.DataAsText));
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetNotifyListBigwinOLP(Action<List<Normelor.Slot.Olympia.VinhdanhModel>> callback)
        {
            // Takes the ST_LogNotify address from the GameManager singleton rather than _manager,
            // even though the result type is the Olympia model.
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ST_LogNotify_GetAPI;
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<List<Normelor.Slot.Olympia.VinhdanhModel>>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetNotifyJackpotOLP(Action<List<Normelor.Slot.Olympia.VinhdanhModel>> callback)
        {
            // Same shape as GetNotifyListBigwinOLP, but it reads the ST_LogNotifyJack address.
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ST_LogNotifyJack_GetAPI;
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<List<Normelor.Slot.Olympia.VinhdanhModel>>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetHistoryJackPotVqr(int page, Action<Normelor.Slot.VuongQuocNormelor.StatisticModel> callback)
        {
            // Same page-query pattern as the other history calls; only the base address and the
            // model type change.
            var url = _manager.DomainInfo.VQR_GetHistoryJacPot + "/" + $"?page={page}";
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.StatisticModel>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }
        public void GetHistoryVqr(int page, Action<Normelor.Slot.VuongQuocNormelor.HistoryModel> callback)
        {
            var url = _manager.DomainInfo.VQR_GetHistoryBigWin + "/" + $"?page={page}";
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.HistoryModel>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetJackPotAllVqr(Action<List<int>> callback)
        {
            // Passes false as GET's second argument, where the history calls pass true. The body
            // is parsed as a bare integer list.
            var url = _manager.DomainInfo.VQR_GetJackPotAll;
            GET(url, false, response =>
            {
                // An empty body skips the callback entirely, so the caller gets no call in that
                // case.
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<int>>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetNotifyVQR(Action<List<VQRVinhdanhModel>> callback)
        {
            var url = _manager.DomainInfo.VQR_Notify_Bigwin;
            GET(url, true, response =>
            {
                try
                {
                    // SimpleJSON picks out the "lst" node and ToString re-serializes it as JSON
                    // text, which Newtonsoft then parses into the list.
                    var nodes = SimpleJSON.JSON.Parse(response.DataAsText)["lst"].ToString();
                    callback.Invoke(JsonConvert.DeserializeObject<List<VQRVinhdanhModel>>(nodes));
                }
                catch
                {
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetListJackPotVqrNew(int page, Action<Normelor.Slot.VuongQuocNormelor.StatisticModel> callback)
        {
            // Mirrors GetHistoryJackPotVqr but uses the VQRNew addresses.
            var url = _manager.DomainInfo.VQRNew_GetHistoryJacPot + "/" + $"?page={page}";
            GET(url, true,
              response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.StatisticModel>(response.DataAsText)); },
              () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetHistoryVqrNew(int page, Action<Normelor.Slot.VuongQuocNormelor.HistoryModel> callback)
        {
            var url = _manager.DomainInfo.VQRNew_GetHistoryBigWin + "/" + $"?page={page}";
            GET(url, true,
              response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.HistoryModel>(response.DataAsText)); },
              () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetJackPotAllVqrNew(Action<List<int>> callback)
        {
            var url = _manager.DomainInfo.VQRNew_GetJackPotAll;
            // Same empty-body rule as GetJackPotAllVqr: the callback runs only when there is text
            // to parse.
            GET(url, false, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<int>>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetNotifyVQRNew(Action<List<VQRVinhdanhModel>> callback)
        {
            var url = _manager.DomainInfo.VQRNew_Notify_Bigwin;
            GET(url, true, response =>
            {
                try
                {
                    // Uses the same "lst" extraction as GetNotifyVQR; any exception is swallowed
                    // silently.
                    var nodes = SimpleJSON.JSON.Parse(response.DataAsText)["lst"].ToString();
                    callback.Invoke(JsonConvert.DeserializeObject<List<VQRVinhdanhModel>>(nodes));
                }
                catch
                {
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); }); 
        }

        public void GetHistoryJackPotOcean(int page, Action<Normelor.Slot.Ocean.StatisticModel> callback)
        {
            var url = _manager.DomainInfo.Ocean_GetHistoryJacPot + "/" + $"?page={page}";
            // CurGame is read on each call. When it is OceanOld, the OceanOld address replaces the
            // default before the request is sent.
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.OceanOld)
            {
                url = _manager.DomainInfo.OceanOld_GetHistoryJacPot + "/" + $"?page={page}";
            }
            GET(url, true,
              response =>
              {
                  callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Ocean.StatisticModel>(response.DataAsText));
              },
              () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
        public void GetHistoryOcean(int page, Action<Normelor.Slot.Ocean.HistoryModel> callback)
        {
            var url = _manager.DomainInfo.Ocean_GetHistoryBigWin + "/" + $"?page={page}";
            // Uses the same CurGame switch as GetHistoryJackPotOcean, so both Ocean history calls
            // always target the same game variant.
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.OceanOld)
            {
                url = _manager.DomainInfo.OceanOld_GetHistoryBigWin + "/" + $"?page={page}";
            }
            GET(url, true, response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Ocean.HistoryModel>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetJackPotAllOcean(Action<List<int>> callback)
        {
            var url = _manager.DomainInfo.Ocean_GetJackPotAll;
            // Without the OceanOld branch, a client in the old game would receive the new game's
            // jackpot values.
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.OceanOld)
            {
                url = _manager.DomainInfo.OceanOld_GetJackPotAll;
            }
            GET(url, false, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<int>>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetNotifyOcean(Action<List<VQRVinhdanhModel>> callback)
        {
            var url = _manager.DomainInfo.Ocean_Notify_Bigwin;
            // Chooses the address by CurGame, then applies the same swallow-on-error "lst" parsing
            // as the VQR notify calls.
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.OceanOld)
            {
                url = _manager.DomainInfo.OceanOld_Notify_Bigwin;
            }
            GET(url, true, response =>
            {
                try
                {
                    var nodes = SimpleJSON.JSON.Parse(response.DataAsText)["lst"].ToString();
                    callback.Invoke(JsonConvert.DeserializeObject<List<VQRVinhdanhModel>>(nodes));
                }
                catch
                {
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void GetHistoryDancing(int page, Action<Normelor.Slot.Dancing.HistoryModel> callback)
        {
            var url = _manager.DomainInfo.Dancing_GetAccountHistory + "/" + $"?page={page}";
            GET(url, true,
              response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Dancing.HistoryModel>(response.DataAsText)); },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetStatisticDancing(int page, int type, Action<Normelor.Slot.Dancing.StatisticModel> callback)
        {
            // Only types -1, 2, 3 and 4 pick an address. Types 2, 3 and 4 also append "&type=" +
            // type; for example, type 2 and page 1 give Freespin + "/?page=1&type=2".
            var url = String.Empty;
            if (type == -1)
            {
                url = _manager.DomainInfo.Dancing_Statistic_Jackpot + "/" + $"?page={page}";
            }
            else if (type == 2)
            {
                url = _manager.DomainInfo.Dancing_Statistic_Freespin + "/" + $"?page={page}" + "&type=" + type;
            }
            else if (type == 3)
            {
                url = _manager.DomainInfo.Dancing_Statistic_Crazy + "/" + $"?page={page}" + "&type=" + type;
            }
            else if (type == 4)
            {
                url = _manager.DomainInfo.Dancing_Statistic_Khac + "/" + $"?page={page}" + "&type=" + type;
            }
            GET(url, true,
              response =>
              {
                  callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Dancing.StatisticModel>(response.DataAsText));
              },
              () =>
              {
                  Debug.Log("Không thể kết nối được tới máy chủ!");
              });
        }

        public void GetFreeTicketDancing(Action<Normelor.Slot.Olympia.AccountTicket> callback)
        {
            // The result is deserialized into the Olympia AccountTicket model, even though the
            // address comes from the Dancing settings.
            var url = _manager.DomainInfo.Dancing_GetFreeTicket;
            GET(url, true,
              response => { callback.Invoke(JsonConvert.DeserializeObject<Normelor.Slot.Olympia.AccountTicket>(response.DataAsText)); },
              () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        #region VIP VQMM
        public void VipVqmmGetTurn(Action<VipVqmmGetTurnModel> callback)
        {
            // Parses the turn model only when the body is non-empty; the connection failure is
            // just logged.
            GET(_manager.DomainInfo.VipVqmmGetTurnUrl, false, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<VipVqmmGetTurnModel>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void VipVqmmGetSpin(Action<VipVqmmResultModel> callback)
        {
            GET(_manager.DomainInfo.VipVqmmGetSpinUrl, true, response =>
            {
                // Logs the raw response before the empty check, so empty bodies are logged too.
                Debug.Log(response.DataAsText);
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<VipVqmmResultModel>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void VipVqmmGetHistory(int page, Action<List<VipVqmmHistoryModel>> callback)
        {
            // Here the page query is appended as "?page=N" with no slash before it, unlike the
            // slot history addresses.
            GET(_manager.DomainInfo.VipVqmmGetHistoryUrl + "?page=" + page, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<VipVqmmHistoryModel>>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void VipVqmmGetRank(int page, Action<List<VipVqmmRankModel>> callback)
        {
            // Uses the same empty-body guard as the other VIP calls; the rank list arrives one
            // page per call.
            GET(_manager.DomainInfo.VipVqmmGetRankUrl + "?page=" + page, false, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<VipVqmmRankModel>>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }
        #endregion

        public void GetTurnSpin(Action<int> callback)
        {
            GET(_manager.DomainInfo.VQMM_GetTurnUrl, false, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    // The body is a bare JSON number giving the turn count; for example, "3"
                    // yields 3.
                    callback.Invoke(JsonConvert.DeserializeObject<int>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void PostSpinLucky(Action<GetLuckySpinModel> callBackSuccess)
        {
            // Adds the device's unique identifier as the deviceID query value. The trailing empty
            // string adds nothing to the address.
            var url = _manager.DomainInfo.VQMM_GetSpinUrl + "?deviceID=" + SystemInfo.deviceUniqueIdentifier + "";
            GET(url, true, response =>
            {
                // The catch also covers exceptions from callBackSuccess and only logs them. No
                // fail handler is passed to GET; null is given in its place.
                try
                {
                    var responseModel = JsonConvert.DeserializeObject<GetLuckySpinModel>(response.DataAsText);
                    callBackSuccess(responseModel);
                }
                catch
                {
                    Debug.Log("Không thể kết nối được tới máy chủ");
                }
            }, null);
        }

        public void GetVQMMHistory(int page, Action<LuckyspinHistoryData> callback)
        {
            // The history page is appended as "?page=N", and the body is parsed only when it is
            // non-empty.
            GET(_manager.DomainInfo.VQMM_GetHistoryUrl + "?page=" + page, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<LuckyspinHistoryData>(response.DataAsText));
                }
            }, () => { Debug.Log("Không thể kết nối được tới máy chủ!"); });
        }

        public void SetBet(Assets.Scripts.Model.XoSo.Data lotteryBetdata, Action<LotteryBetData> callback)
        {
            // Copies the four bet fields into the form body under the key names the lottery
            // address expects.
            System.Collections.Hashtable challenge = new System.Collections.Hashtable
            {
                {"BetType", lotteryBetdata.BetType},
                {"BetData", lotteryBetdata.BetData },
                {"BetValue", lotteryBetdata.BetValue},
                {"LocationID", lotteryBetdata.LocationID }
            };
            POST(_manager.DomainInfo.LotterySetBetUrl, challenge, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    // A body that fails to parse is treated as a server message: it is shown for
                    // 3, the result popup and loading indicator are hidden, and the exception is
                    // rethrown out of the response handler.
                    try
                    {
                        callback.Invoke(JsonConvert.DeserializeObject<LotteryBetData>(response.DataAsText));
                    }
                    catch (Exception)
                    {
                        BDontDestroySingleton<GameManager>.Instance.ShowMessage(response.DataAsText, 3);
                        XoSoManager.Instance.BetManager.PopupResult.SetActive(false);
                        XoSoManager.Instance.Loading.SetActive(false);
                        // The rethrow happens after the UI cleanup, so the popup and loading
                        // indicator are already hidden when the exception leaves the handler.
                        throw;
                    }
                }
            }, () => { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }

        public void GetLocationByDate(string date, Action<List<LotteryLocation>> callback)
        {
            // The date is appended directly with no separator, so any query prefix must already be
            // part of the configured address.
            GET(_manager.DomainInfo.LotteryLocationByDateUrl + date, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<LotteryLocation>>(response.DataAsText));
                }
            }, () => { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }

        public void GetCurrentData(int locationId, Action<LotteryCurrentData> callback)
        {
            // The location ID is appended directly to the address, in the same way as the date
            // above.
            GET(_manager.DomainInfo.LotteryCurrentDataUrl + locationId, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<LotteryCurrentData>(response.DataAsText));
                }
            }, () => { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }

        public void GetResults(string date, int locationId, Action<List<LotteryResult>> callback)
        {
            // The date comes first and the area follows; for example, date d and location 5 give
            // address + d + "&AreaID=5".
            GET(_manager.DomainInfo.LotteryGetResultsUrl + date + "&AreaID=" + locationId, true, response =>
            {
                if (!String.IsNullOrEmpty(response.DataAsText))
                {
                    callback.Invoke(JsonConvert.DeserializeObject<List<LotteryResult>>(response.DataAsText));
                }
            }, () => { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }

        public void GetTopProfit(int type, Action<List<LotteryTopProfit>> callback)
        {
            // The type is appended directly. As in the other lottery calls, a transport failure
            // shows a message for 3 instead of calling back.
            GET(_manager.DomainInfo.LotteryTopProfitUrl + type, true, response =>
             {
                 if (!String.IsNullOrEmpty(response.DataAsText))
                 {
                     callback.Invoke(JsonConvert.DeserializeObject<List<LotteryTopProfit>>(response.DataAsText));
                 }
             }, () => { BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!", 3); });
        }
    }
}

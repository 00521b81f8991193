/*
 * Wraps REST endpoints for jackpots, slot histories, VIP wheel spins, lottery, tournaments and
 * captchas as callback methods on the shared partial Connector. Each method reads a URL field kept
 * elsewhere on Connector. If that URL is null or empty, it logs and returns without calling back;
 * otherwise it builds a BestHTTP request with a completion lambda, adds any form fields and sends
 * it. The lambda turns the response text into a model with Json.NET, in one case after a
 * SimpleJSON pass, and hands it to the caller's callback, in most methods only when the body is
 * non-empty. Results therefore arrive later and only on success paths. The two captcha methods
 * also store token fields on Connector as a side effect.
 */
using DG.Tweening;
using Normelor;
using NormelorVipPlugin;
using NormelorVipPlugin.Connector;
using NormelorVipPlugin.Connector.Action;
using NormelorVipPlugin.Connector.Status;
using Normelor.Slot.Ocean;
using Newtonsoft.Json;
using LitJson;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;
using BestHTTP;
using BestHTTP.Examples;
using BestHTTP.JSON;
using SimpleJSON;
using Assets.Scripts.Model;
using UnityEngine.SceneManagement;
using Assets.Scripts.Common.QuaySoMayManMan;
using Assets.Scripts.SlotsGame;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Idea;
using Assets.Scripts.SlotsGame.Ocean.Model;
using Assets.Scripts.MiniGame;
using Assets.Scripts.MiniGame.Tournament;
using Assets.Scripts.SlotsGame.Tournament.Model;
using Assets.Scripts.FreePlayerNhanQua;
using Assets.Scripts.Common.QuayThuong;
using Assets.Scripts.Model.CardGame;
using Assets.Scripts.MiniGame.XoSo;
using Assets.Scripts.Common.ListPlayerWinMoney;
using Assets.Scripts.Common.Trading;
using Assets.Scripts.Model.VQMM;
using Assets.Scripts.MiniGame.VQMM;
using Assets.Scripts.Model.XoSo;
using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Model.VipVQmm;
using Assets.Scripts.Server.VipVqmm;
using Normelor.Slot.Dancing;
using Normelor.Slot.Olympia;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.PokerTournament;
using Assets.Scripts.Model.Tournament.VinhDanh;
using Assets.Scripts.Model.Tournament.HangvangTour;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Assets.Scripts.SlotsGame.Common.ButtonSpecial;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
				/// <summary>
				/// Gets the room jackpot list by GET with no explicit timeout, so BestHTTP's
				/// default timeout applies. A JSON array body such as [100,200] arrives as a
				/// List&lt;int&gt; of two items, and an empty body skips the callback.
				/// </summary>
				public void GetJackpotAtRoom(Action<List<int>> callback)
				{
						// This guard recurs in every method here. An unset URL only writes a log
						// line, and the callback is never invoked, so callers waiting for a reply
						// are not told the request was skipped.
						if (string.IsNullOrEmpty(urlGetJackpotAtRoom))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						// The lambda runs once the request finishes. It reads only the response
						// text; the request object is ignored.
						HTTPRequest request = new HTTPRequest(new Uri(urlGetJackpotAtRoom),
								(req, response) =>
								{
				if (!string.IsNullOrEmpty(response.DataAsText))
				{
						callback(JsonConvert.DeserializeObject<List<int>>(response.DataAsText));
				}
			});
						// Send queues the request and returns at once, so this method ends before
						// the callback runs.
						request.Send();
				}

				/// <summary>
				/// Keeps only the "lst" member of the reply. SimpleJSON parses the body, the node
				/// is written back out as JSON text, and Json.NET maps that text to the model list.
				/// For a body like {"lst":[{...}],"x":1}, only the array reaches the callback.
				/// </summary>
				public void GetVinhDanhInTable(Action<List<VQRVinhdanhModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetJackpotTable))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetJackpotTable),
								(req, response) =>
								{
				// The empty catch swallows any failure: bad JSON, a missing node, or an exception
				// thrown by the callback itself. A bad reply therefore leaves the caller with no
				// callback and no log line.
				try
				{
						var strData = JSONNode.Parse(response.DataAsText)["lst"].ToString();
						callback(JsonConvert.DeserializeObject<List<VQRVinhdanhModel>>(strData));
				}
				catch { }
			});
						request.Send();
				}

				#region OceanPlayerHistory
				/// <summary>
				/// Gets Ocean slot statistics by GET. Unlike most methods here, it calls back
				/// without checking for an empty body, so the callback receives whatever Json.NET
				/// returns for the raw text.
				/// </summary>
				public void GetStatisticHistory(Action<Normelor.Slot.Ocean.StatisticModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetStatisticHistoryOcean))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetStatisticHistoryOcean),
								(req, response) =>
								{
				callback(JsonConvert.DeserializeObject<Normelor.Slot.Ocean.StatisticModel>(response.DataAsText));
			});
						request.Send();
				}
				/// <summary>
				/// Same shape as GetStatisticHistory, with a different URL and model. Both Ocean
				/// and Dancing namespaces are imported and both define StatisticModel and
				/// HistoryModel, so the type names are written out in full to avoid ambiguity.
				/// </summary>
				public void GetHistory(Action<Normelor.Slot.Ocean.HistoryModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryOcean))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryOcean),
								(req, response) =>
								{
				callback(JsonConvert.DeserializeObject<Normelor.Slot.Ocean.HistoryModel>(response.DataAsText));
			});
						request.Send();
				}
				#endregion

				#region DancingPlayerHistory
				/// <summary>
				/// Dancing counterpart of the Ocean statistics call. It also has no empty-body
				/// check and no explicit timeout.
				/// </summary>
				public void GetStatisticHistoryDancing(Action<Normelor.Slot.Dancing.StatisticModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetStatisticHistoryDancing))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetStatisticHistoryDancing),
								(req, response) =>
								{
										callback(JsonConvert.DeserializeObject<Normelor.Slot.Dancing.StatisticModel>(response.DataAsText));
						});
						request.Send();

				}
				/// <summary>
				/// Dancing counterpart of GetHistory, with the same unchecked deserialization of
				/// the reply text.
				/// </summary>
				public void GetHistoryDancing(Action<Normelor.Slot.Dancing.HistoryModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryDancing))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryDancing),
								(req, response) =>
								{
										callback(JsonConvert.DeserializeObject<Normelor.Slot.Dancing.HistoryModel>(response.DataAsText));
						});
						request.Send();

				}
				#endregion

				/// <summary>
				/// Gets the account's ticket record by GET. There is no empty-body check, so an
				/// empty reply still reaches Json.NET and then the callback.
				/// </summary>
				public void GetAccountTicket(Action<AccountTicket> callback)
				{
						if (string.IsNullOrEmpty(urlGetAccountTicket))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlGetAccountTicket),
								(req, response) =>
								{
										callback(JsonConvert.DeserializeObject<AccountTicket>(response.DataAsText));
						});
						request.Send();
				}

				#region VipVqmm
				/// <summary>
				/// Gets turn information for the VIP wheel by GET with the default timeout. Only a
				/// non-empty reply is deserialized.
				/// </summary>
				public void GetTurnPlay(Action<VipVqmmGetTurnModel> callback)
				{
						if (string.IsNullOrEmpty(urlvipVqmmGetTurn))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlvipVqmmGetTurn),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<VipVqmmGetTurnModel>(response.DataAsText));

										}
						});
						request.Send();
				}

				/// <summary>
				/// Posts BeTicketCount as a decimal string form field; for example, 5 is sent as
				/// "5". The raw reply is logged before parsing, so every result body appears in the
				/// Unity log.
				/// </summary>
				public void GetLuckySapVongQuay(int BeTicketCount, Action<VipVqmmResultModel> callback)
				{
						if (string.IsNullOrEmpty(urlvipVqmmResult))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlvipVqmmResult), HTTPMethods.Post,
								(req, response) =>
								{
										Debug.Log(response.DataAsText);
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<VipVqmmResultModel>(response.DataAsText));

										}
						});
						// TimeSpan(1,0,0) means one hour (hours, minutes, seconds) and replaces
						// BestHTTP's default timeout. Every later request that sets a timeout uses
						// this same one-hour value.
						request.Timeout = new TimeSpan(1, 0, 0);
						request.AddField("BeTicketCount", BeTicketCount.ToString());
						request.Send();
				}

				/// <summary>
				/// POST with no form fields. An empty reply skips the callback; otherwise the list
				/// of history models is passed on.
				/// </summary>
				public void GetLuckySapVongQuayHistory(Action<List<VipVqmmHistoryModel>> callback)
				{
						if (string.IsNullOrEmpty(urlvipVqmmHistory))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlvipVqmmHistory), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<VipVqmmHistoryModel>>(response.DataAsText));

										}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Top-account list for the VIP wheel, posted without fields. It has the same
				/// one-hour timeout and empty-body rule as the neighbouring calls.
				/// </summary>
				public void GetLuckSapTopAccountsVqmm(Action<List<VipVqmmRankModel>> callback)
				{
						if (string.IsNullOrEmpty(urlvipVqmmTopPlayer))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlvipVqmmTopPlayer), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<VipVqmmRankModel>>(response.DataAsText));

										}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// The reply is a bare JSON number; for example, a body of 3 becomes the int 3.
				/// Text that is not an integer makes DeserializeObject throw inside the lambda
				/// before the callback runs.
				/// </summary>
				public void GetLuckySapTurn(Action<int> callback)
				{
						if (string.IsNullOrEmpty(urlvipVqmmTurn))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlvipVqmmTurn), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<int>(response.DataAsText));

										}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				#endregion
				#region history api
				/// <summary>
				/// Posts a request for lucky-spin history and maps the whole reply to
				/// LuckyspinHistoryData.
				/// </summary>
				public void GatHistoryLuckyspinAsync(Action<LuckyspinHistoryData> callback)
				{
						if (string.IsNullOrEmpty(urlHistoryLuckySpin))
						{
								Debug.Log("Empty REST Url!");
								return;
						}

						HTTPRequest request = new HTTPRequest(new Uri(urlHistoryLuckySpin), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<LuckyspinHistoryData>(response.DataAsText));
										}
						});
						// SoLan is fixed at 100, sent as the string "100", on every call; no
						// parameter changes it.
						request.AddField("SoLan", 100.ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				#endregion

				/// <summary>
				/// Posts a lottery bet check with no form fields and passes the parsed
				/// LotteryBetData on.
				/// </summary>
				public void CheckBetLotteryAsync(Action<LotteryBetData> callback)
				{
						if (string.IsNullOrEmpty(urlCheckBetLottery))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlCheckBetLottery), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												// If the reply is not valid LotteryBetData JSON, the
												// raw reply text is shown as a GameManager message
												// with 3 as its second argument. The lottery result
												// popup and loading object on XoSoManager are then
												// hidden, and the exception is rethrown out of the
												// lambda, so the callback never runs. If the
												// callback itself throws, the same cleanup runs too.
												try
												{
														callback(JsonConvert.DeserializeObject<LotteryBetData>(response.DataAsText));
												}
												catch (Exception)
												{
														BDontDestroySingleton<GameManager>.Instance.ShowMessage(response.DataAsText, 3);
														XoSoManager.Instance.BetManager.PopupResult.SetActive(false);
														XoSoManager.Instance.Loading.SetActive(false);
														throw;
												}
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Gets the province list by GET. The one-hour timeout is set after construction
				/// but before Send, which is the order required for it to take effect on this
				/// request.
				/// </summary>
				public void GetLotteryProvince(Action<List<LotteryLocation>> callback)
				{
						if (string.IsNullOrEmpty(urlGetLotteryProvince))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetLotteryProvince),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<LotteryLocation>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				/// <summary>
				/// Gets the current lottery draw by GET. An empty body skips the callback.
				/// </summary>
				public void GetCurrentLottery(Action<LotteryCurrentData> callback)
				{
						if (string.IsNullOrEmpty(urlGetCurrentLottery))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetCurrentLottery),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<LotteryCurrentData>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				public void GetListHistoryLottery(Action<List<LotteryResult>> callback)
				{
						// The URL field is rebuilt on every call from useHTTPS and baseUrl,
						// overwriting any value set elsewhere. Because the scheme is prepended
						// here, baseUrl has to hold the host part without a scheme.
						urlGetListResultLottery = useHTTPS ? "https://" + baseUrl + "/api/SolteTec/NewGameAPI/XoSo/getResult" :
								"http://" + baseUrl + "/api/SolteTec/NewGameAPI/XoSo/getResult";
						// The concatenation above always yields a scheme plus path, so this check
						// does not fail for this method.
						if (string.IsNullOrEmpty(urlGetListResultLottery))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetListResultLottery),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<LotteryResult>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				/// <summary>
				/// Gets the top-profit list by GET and passes it on when the body is non-empty.
				/// </summary>
				public void GetListTopProfit(Action<List<LotteryTopProfit>> callback)
				{
						if (string.IsNullOrEmpty(urlGetListTopProfit))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetListTopProfit),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<LotteryTopProfit>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				/// <summary>
				/// Gets the available lottery bet types by GET, with the same empty-body rule.
				/// </summary>
				public void GetListLotteryBetType(Action<List<LotteryBetType>> callback)
				{
						if (string.IsNullOrEmpty(urlGetListBetType))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetListBetType),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<LotteryBetType>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				/// <summary>
				/// Lists bets for the given user name, posted as the UserName form field.
				/// </summary>
				public void GetListLotteryBetOfBetType(string userName, Action<List<LotteryBetOfAccount>> callback)
				{
						if (string.IsNullOrEmpty(urlGetListBetOfAccount))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetListBetOfAccount), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<LotteryBetOfAccount>>(response.DataAsText));
								}
						});
						request.AddField("UserName", userName);
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}

				/// <summary>
				/// Gets jackpot history for the current month by POST.
				/// </summary>
				public void GetListHistoryPokerJackpot(Action<List<JackpotHistory>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryJackpot))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryJackpot), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<JackpotHistory>>(response.DataAsText));
								}
						});
						// Year and Month come from the device's local clock at send time, as plain
						// integers. For example, month 3 is sent as "3", not "03".
						request.AddField("Year", DateTime.Now.Year.ToString());
						request.AddField("Month", DateTime.Now.Month.ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}


				/// <summary>
				/// The reply is a bare JSON number read as long, so values beyond the int range
				/// survive; for example, a body of 5000000000 becomes 5000000000L.
				/// </summary>
				public void JackpotGetGoldAsync(Action<long> callback)
				{
						if (string.IsNullOrEmpty(urlGetJackpotValue))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetJackpotValue), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<long>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				/// <summary>
				/// Same long-valued reply as JackpotGetGoldAsync, read from the poker jackpot pot
				/// URL instead.
				/// </summary>
				public void JackpotPokerDropGold(Action<long> callback)
				{
						if (string.IsNullOrEmpty(urlGetPokerJackpotPot))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetPokerJackpotPot), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<long>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				#region get multi tour
				/// <summary>
				/// Gets multi-room info by GET. The callback runs with no empty-body check, like
				/// the slot history calls above.
				/// </summary>
				public void GetMultiRoomInfo(Action<List<MultiRoomInfo>> callback)
				{
						if (string.IsNullOrEmpty(urlGetMultiRoomInfo))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetMultiRoomInfo),
								(req, response) =>
								{
										callback(JsonConvert.DeserializeObject<List<MultiRoomInfo>>(response.DataAsText));
						});

						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				#endregion


				#region history tournament
				/// <summary>
				/// The five tour history methods each post one TourType field, the integer value of
				/// a GameConstant.GameType member, to their own URL. If that enum's members have no
				/// explicit values, reordering the enum changes the numbers sent. The trailing
				/// semicolon after the if block is an empty statement with no effect.
				/// </summary>
				public void GetHistoryTourCycle(Action<TourAccountHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryTourCycle))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryTourCycle), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
								};
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_CYCLE).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				/// <summary>
				/// Grass variant of the tour history call, sending TOUR_GRASS.
				/// </summary>
				public void GetHistoryTourGrass(Action<TourAccountHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryTourGrass))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryTourGrass), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
								};
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_GRASS).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}

				/// <summary>
				/// Home variant; the existing note covers the TourType it shares with two later
				/// calls.
				/// </summary>
				public void GetHistoryTourHome(Action<TourAccountHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryTourHome))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryTourHome), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
								};
						});
						// This method sends TOUR_HOME, as GetHistoryGamePokerMonopoly and
						// GetGamePokerMont also do.
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_HOME).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}

				/// <summary>
				/// City variant, sending TOUR_CITY to its own URL.
				/// </summary>
				public void GetHistoryTourCity(Action<TourAccountHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryTourCity))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryTourCity), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
								};
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_CITY).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// World variant, sending TOUR_WORLD.
				/// </summary>
				public void GetHistoryTourWorld(Action<TourAccountHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryTourWorld))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryTourWorld), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourAccountHistory>(response.DataAsText));
								};
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_WORLD).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				#endregion

				/// <summary>
				/// The caller's idPromotionStore is posted under the field name IdPromotion, as a
				/// decimal string. The reply is a list of TourAccountNotify.
				/// </summary>
				public void GetHistoryGroupPromotion(int idPromotionStore, Action<List<TourAccountNotify>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGroupPromotion))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGroupPromotion), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourAccountNotify>>(response.DataAsText));
								};
						});
						request.AddField("IdPromotion", idPromotionStore.ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}


				#region history game tournament
				/// <summary>
				/// Airdrop game history sends TOUR_GRASS, the same TourType as GetHistoryTourGrass,
				/// but to a different URL.
				/// </summary>
				public void GetHistoryGamePokerAirdrop(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourAirdrop))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourAirdrop), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_GRASS).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				/// <summary>
				/// Monopoly game history sends TOUR_HOME to the monopoly game URL.
				/// </summary>
				public void GetHistoryGamePokerMonopoly(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourMonopoly))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourMonopoly), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_HOME).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Event game history sends LUCKYSPIN_EVENT rather than one of the TOUR_ values.
				/// </summary>
				public void GetHistoryGamePokerEvent(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourEvent))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourEvent), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.LUCKYSPIN_EVENT).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				#endregion

				/// <summary>
				/// Sends exactly the same URL, method and TourType as GetHistoryGamePokerAirdrop.
				/// Changing one without the other makes callers of the two names receive different
				/// data.
				/// </summary>
				public void GetGamePokerAirdrop(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourAirdrop))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourAirdrop), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_GRASS).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				/// <summary>
				/// Identical request to GetHistoryGamePokerMonopoly: same URL field and TOUR_HOME.
				/// </summary>
				public void GetGamePokerMont(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourMonopoly))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourMonopoly), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.TOUR_HOME).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}
				/// <summary>
				/// Identical request to GetHistoryGamePokerEvent: same URL field and
				/// LUCKYSPIN_EVENT.
				/// </summary>
				public void GetGamePokerGolden(Action<List<TourGameDetailModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetHistoryGameTourEvent))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetHistoryGameTourEvent), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TourGameDetailModel>>(response.DataAsText));
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.LUCKYSPIN_EVENT).ToString());
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}



				/// <summary>
				/// Gets a tour game view by GET. GetGameViewMining uses the same model type but a
				/// different URL.
				/// </summary>
				public void GetGameViewPoker(Action<TourGameViewModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetTourGameView))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTourGameView),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourGameViewModel>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}
				/// <summary>
				/// Same model and empty-body rule as GetGameViewPoker, read from the mining view
				/// URL.
				/// </summary>
				public void GetGameViewMining(Action<TourGameViewModel> callback)
				{
						if (string.IsNullOrEmpty(urlGetTourMiningPukaView))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTourMiningPukaView),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourGameViewModel>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}

				/// <summary>
				/// Gets the top-player list by GET as DataUser items.
				/// </summary>
				public void GetTopPlayer(Action<List<DataUser>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTopPlayer))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTopPlayer),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<DataUser>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Posts with no fields and maps the reply to TourVqrIngameHistory.
				/// </summary>
				public void GatHistoryIngameVqr(Action<TourVqrIngameHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGatHistoryIngameVqr))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGatHistoryIngameVqr), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourVqrIngameHistory>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Same pattern as the method above, with the StIngameHistory model.
				/// </summary>
				public void GatHistoryIngameXito(Action<StIngameHistory> callback)
				{
						if (string.IsNullOrEmpty(urlGatHistoryIngameXito))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGatHistoryIngameXito), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<StIngameHistory>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Posts with no fields and passes the parsed TourJackpotHistory on.
				/// </summary>
				public void GetTourJackpotHistory(Action<TourJackpotHistory> callback)
				{
						if (string.IsNullOrEmpty(urlTourJackpotHistory))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlTourJackpotHistory), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TourJackpotHistory>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}
				#region Free Ticket
				/// <summary>
				/// Gets the free-ticket list by GET. The lambda skips the callback on an empty
				/// body.
				/// </summary>
				public void GetFreeTicketinfo(Action<List<TourFreeTicketModel>> callback)
				{
						if (string.IsNullOrEmpty(urlGetFreeTicketInfo))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetFreeTicketInfo),
								(req, response) =>
						{
							if (!string.IsNullOrEmpty(response.DataAsText))
							{
								callback(JsonConvert.DeserializeObject<List<TourFreeTicketModel>>(response.DataAsText));
							}
						});

						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}
				#endregion
				#region poker tournament

				/// <summary>
				/// Uses the same URL as GetTournamentPokerHistory but sends no fields, reads the
				/// reply as PokerPlayerHistory, and passes on only its Results. A body of literally
				/// null makes the deserialized object null, so reading Results throws before the
				/// callback.
				/// </summary>
				public void GetTournamentHistoryPoker(Action<List<PokerHistoryDetail>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentHistory))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentHistory), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PokerPlayerHistory>(response.DataAsText).Results);
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Posts with no fields and maps the reply to PokerGameViewDetail.
				/// </summary>
				public void GetTournamentPokerHistoryDetail(Action<PokerGameViewDetail> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentHistoryDetail))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentHistoryDetail), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PokerGameViewDetail>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Gets VIP tournament data by GET.
				/// </summary>
				public void GetTournamentPokerVip(Action<TournamentVip> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentVip))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentVip),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TournamentVip>(response.DataAsText));
								}
						});

						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}

				/// <summary>
				/// Reads the capitalised UrlGetTournamentInfoVip field, a different member from the
				/// lower-case URL fields used elsewhere.
				/// </summary>
				public void GetTournamentPokerInfoVip(Action<TournamentVipInfo> callback)
				{
						if (string.IsNullOrEmpty(UrlGetTournamentInfoVip))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(UrlGetTournamentInfoVip),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TournamentVipInfo>(response.DataAsText));
								}
						});

						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();

				}


				/// <summary>
				/// Posts with no fields; the reply is a JSON array of Ranking entries.
				/// </summary>
				public void GetTournamentPokerRank(Action<List<Ranking>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentRanking))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentRanking), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<Ranking>>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Posts with no fields and passes the parsed PokerJackpotData on.
				/// </summary>
				public void GetTournamentPokerJackpot(Action<PokerJackpotData> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentJackpot))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentJackpot), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PokerJackpotData>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Posts with no fields and passes the parsed PokerTopPlayer on.
				/// </summary>
				public void TournamentPokerTopPlayer(Action<PokerTopPlayer> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentTopPlayer))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentTopPlayer), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PokerTopPlayer>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();

				}

				/// <summary>
				/// Gets the list of tournament sessions by GET.
				/// </summary>
				public void GetTournamentPokerInfo(Action<List<TournamentSession>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentInfo))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentInfo),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<List<TournamentSession>>(response.DataAsText));
								}

						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}

				/// <summary>
				/// The reply is a wrapper whose Data list alone reaches the callback. A body of
				/// null yields a null wrapper, which the check below skips. A wrapper without a
				/// Data member still calls back, with a null list.
				/// </summary>
				public void GetTournamentPokerCharts(Action<List<TournamentCharts>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentCharts))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentCharts),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												TournamentChartsData dataModel = JsonConvert.DeserializeObject<TournamentChartsData>(response.DataAsText);
												if (dataModel != null)
												{
														callback(dataModel.Data);
												}
										}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Same wrapper unpacking as GetTournamentPokerCharts, with
				/// TournamentChartDetailData.
				/// </summary>
				public void GetTournamentPokerChartDetail(Action<List<TournamentChartDetail>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentChartDetail))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentChartDetail),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												TournamentChartDetailData dataModel = JsonConvert.DeserializeObject<TournamentChartDetailData>(response.DataAsText);
												if (dataModel != null)
												{
														callback(dataModel.Data);
												}
										}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}

				/// <summary>
				/// Shares urlGetTournamentHistory with GetTournamentHistoryPoker but posts two
				/// fields and reads a different wrapper. The fields are TourType, the
				/// POKER_TOURNAMENT value, and SoLan fixed at 10. Only TournamentHistory.Data is
				/// passed on.
				/// </summary>
				public void GetTournamentPokerHistory(Action<List<TournamentSession>> callback)
				{
						if (string.IsNullOrEmpty(urlGetTournamentHistory))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTournamentHistory), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TournamentHistory>(response.DataAsText).Data);
								}
						});
						request.AddField("TourType", ((int)GameConstant.GameType.POKER_TOURNAMENT).ToString());
						request.AddField("SoLan", 10.ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// IdTour is read from the static PlayerData.POKER_TOURNAMENT_ID when the request
				/// is built, so it must hold the wanted tournament before this call. Only the
				/// TourInfo part of the reply reaches the callback.
				/// </summary>
				public void GetPokerTourInfo(Action<TournamentSession> callback)
				{
						if (string.IsNullOrEmpty(urlGetPokerTourInfo))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetPokerTourInfo), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<TournamentInfoDetail>(response.DataAsText).TourInfo);
								}
						});
						request.AddField("IdTour", PlayerData.POKER_TOURNAMENT_ID.ToString());
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

				/// <summary>
				/// Sent as GET with no form fields, and the reply is parsed as PlayerRegister.
				/// </summary>
				public void RegisterPokerTourInfo(Action<PlayerRegister> callback)
				{
						if (string.IsNullOrEmpty(urlRegPokerTour))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlRegPokerTour),
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PlayerRegister>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);

						request.Send();
				}

				/// <summary>
				/// Posts with no fields and passes the parsed PokerTournamentProfile on.
				/// </summary>
				public void GetTourPokerProfile(Action<PokerTournamentProfile> callback)
				{
						if (string.IsNullOrEmpty(urlGetTourPokerProfile))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetTourPokerProfile), HTTPMethods.Post,
								(req, response) =>
								{
										if (!string.IsNullOrEmpty(response.DataAsText))
										{
												callback(JsonConvert.DeserializeObject<PokerTournamentProfile>(response.DataAsText));
								}
						});
						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				#endregion


				#region registercaptcha
				/// <summary>
				/// lay thong tin captcha.
				/// </summary>
				/// <returns></returns>
				public void GetRegisterCaptcha(Action<Texture2D> callback)
				{
						if (string.IsNullOrEmpty(urlGetRegisterCaptcha))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						HTTPRequest request = new HTTPRequest(new Uri(urlGetRegisterCaptcha), HTTPMethods.Get,
								(req, response) =>
								{
										// The reply must be a JSON string array. Index 1 is read
										// first as base64 image data, then index 0 is stored in
										// _captcha. An array shorter than two throws
										// IndexOutOfRangeException before _captcha changes.
										string[] listInfo = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
										string captStr = listInfo[1];
										_captcha = listInfo[0];
										// Invalid base64 makes FromBase64String throw
										// FormatException after _captcha has already been
										// replaced, so no texture is delivered.
										byte[] bytes = Convert.FromBase64String(captStr);
										// The 98×45 size is only a starting point, because
										// LoadImage resizes the texture to the decoded PNG or JPEG
										// image. A new texture is made on each call and handed to
										// the callback; earlier textures are not destroyed here.
										Texture2D _textureToLoadCaptcha = new Texture2D(98, 45, TextureFormat.ARGB32, false);
										_textureToLoadCaptcha.LoadImage(bytes);
										callback(_textureToLoadCaptcha);
								});

						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}
				#endregion

				public void GetObroTor1Captcha(Action<Texture2D> callback)
				{
						if (string.IsNullOrEmpty(urlGetObroTor1Captcha))
						{
								Debug.Log("Empty REST Url!");
								return;
						}
						// Unlike GetRegisterCaptcha, this captcha is fetched by POST. It has no
						// form fields.
						HTTPRequest request = new HTTPRequest(new Uri(urlGetObroTor1Captcha), HTTPMethods.Post,
								(req, response) =>
								{
			// The reply is a string array of at least four elements: 0 is the captcha token, 1 the
			// base64 image, 2 and 3 are stored in obrotorCaptchaMd5 and obrotorTime. Every
			// index is read before the image is decoded, so a shorter array throws before any
			// field is updated past the missing index.
			string[] listInfo = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
			string captStr = listInfo[1];
			obrotorCaptcha = listInfo[0];
			obrotorCaptchaMd5 = listInfo[2];
			obrotorTime = listInfo[3];
			// A bad base64 string throws here after all three obrotor fields have been
			// overwritten, so they hold the new values while no texture reaches the callback.
			byte[] bytes = Convert.FromBase64String(captStr);
			// As in GetRegisterCaptcha, LoadImage replaces the initial 98×45 size with the decoded
			// image's size.
			Texture2D _textureToLoadCaptcha = new Texture2D(98, 45, TextureFormat.ARGB32, false);
			_textureToLoadCaptcha.LoadImage(bytes);
			callback(_textureToLoadCaptcha);
		});

						request.Timeout = new TimeSpan(1, 0, 0);
						request.Send();
				}

		}
}

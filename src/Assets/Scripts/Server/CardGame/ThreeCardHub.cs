/*
 * Connects the client to the three-card game's SignalR hub and relays traffic both ways. Init
 * opens the connection once, using the hub URL and auth cookie from GameManager. ClientListener
 * then stores a ThreeCardManager and registers handlers that turn each named server event into a
 * call on that manager, so it must run before game events arrive. Text sent as either a plain
 * string or a coded MessageObj is first turned into display text. The public methods send player
 * actions to the server and ignore what it returns.
 */
using Assets.Scripts.Manager.ThreeCard;
using Assets.Scripts.Model.BaCay;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Messages;
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using ExitGames.Client.Photon;
using DraleTiaPlugin;
using BestHTTP.SignalR.Hubs;

namespace Assets.Scripts.Server.CardGame
{
	public class ThreeCardHub : CardGameHub
	{
		/// <summary>
		/// Receives every forwarded server event; it stays null until ClientListener assigns it.
		/// </summary>
		private ThreeCardManager _manager;

		public ThreeCardHub(string hubName) : base(hubName)
		{
		}

		/// <summary>
		/// Uses the fixed hub name "bacayhub"; the other constructor lets a caller choose the name.
		/// </summary>
		public ThreeCardHub() : base("bacayhub")
		{
		}

		public override void Init()
		{
			// Once IsInit is set, a repeat call returns here, so it neither shows the loading
			// screen again nor reconnects.
			if (base.IsInit)
			{
				return;
			}
			BDontDestroySingleton<GameManager>.Instance.ShowLoading();
			// Leaves the chat channel of the current game before joining this hub.
			BDontDestroySingleton<GameManager>.Instance.ChatHub.UnregisterChat(BDontDestroySingleton<GameManager>.Instance.ChatChannelCurGame);
			string baCayHubUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.BaCayHubUrl;
			// Passes this instance so the base class sets up the connection for this hub under its
			// own name.
			InitClient(base.Name, baCayHubUrl, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie, this);
		}

		public void ClientListener(ThreeCardManager manager)
		{
			// Assigned before any handler is registered, because every handler below forwards to
			// this field.
			_manager = manager;
			On<GameSession, TimerGame>("joinGame", delegate (GameSession session, TimerGame timer)
			{
				_manager.JoinGame(session, timer);
			});
			On<PlayerModel>("playerJoin", delegate (PlayerModel player)
			{
				_manager.PlayerJoin(player);
			});
			On<long, JToken>("playerLeave", delegate (long accountId, JToken reason)
			{
				// A null reason gives empty text and a JSON string is used as is. Any other token
				// is read as a MessageObj and turned into text from its code and params; if that
				// yields null, the text stays empty.
				string reason2 = string.Empty;
				if (reason == null)
				{
					reason2 = string.Empty;
				}
				else if (reason.Type == JTokenType.String)
				{
					reason2 = reason.ToObject<string>();
				}
				else
				{
					MessageObj messageObj = reason.ToObject<MessageObj>();
					if (messageObj != null)
					{
						reason2 = Utils.MappingMessage(messageObj.Code, messageObj.Prms, null);
					}
				}
				_manager.PlayerLeave(accountId, reason2);
			});
			On<long, int>("updateConnectionStatus", delegate (long accountId, int status)
			{
				_manager.UpdateConnectionStatus(accountId, status);
			});
			On<GameSession, TimerGame>("startGame", delegate (GameSession session, TimerGame timer)
			{
				_manager.StartGame(session, timer);
			});
			On<GameSession, TimerGame>("startBettingTime", delegate (GameSession session, TimerGame timer)
			{
				_manager.StartBettingTime(session, timer);
			});
			On<AccountModel, int>("updateBetting", delegate (AccountModel account, int moneyAmount)
			{
				_manager.UpdateBetting(account, moneyAmount);
			});
			On<GameSession, TimerGame>("startAnimationTime", delegate (GameSession session, TimerGame timer)
			{
				_manager.StartAnimationTime(session, timer);
			});
			On<GameSession, TimerGame>("showAllResult", delegate (GameSession session, TimerGame timer)
			{
				_manager.ShowAllResult(session, timer);
			});
			On<JObject>("showPrize", delegate (JObject result)
			{
				// The payload must hold the keys "ResultList" and "BetOtherLogs"; each is
				// converted to a typed list before being passed on.
				List<ResultPrize> resultList = result["ResultList"].ToObject<List<ResultPrize>>();
				List<BetOtherLog> betOtherLogList = result["BetOtherLogs"].ToObject<List<BetOtherLog>>();
				_manager.ShowPrize(resultList, betOtherLogList);
			});
			On<TimerGame>("askToSell", delegate (TimerGame timer)
			{
				_manager.AskToSell(timer);
			});
			On<TimerGame, string, int>("askOtherToBuy", delegate (TimerGame timer, string accountName, int moneyAmount)
			{
				_manager.AskOtherToBuy(timer, accountName, moneyAmount);
			});
			On<long>("changeOwner", delegate (long accountId)
			{
				_manager.ChangeOwner(accountId);
			});
			On<GameSession>("updateSession", delegate (GameSession session)
			{
				_manager.UpdateSession(session);
			});
			On<AccountModel>("updateAccount", delegate (AccountModel account)
			{
				_manager.UpdateAccount(account);
			});
			On<long, long, int>("betOther", delegate (long accountId, long toAccountId, int amount)
			{
				_manager.BetOther(accountId, toAccountId, amount);
			});
			On<long, long, bool, int>("acceptedBet", delegate (long accountId, long fromAccountId, bool isBetted, int amount)
			{
				_manager.AcceptedBet(accountId, fromAccountId, isBetted, amount);
			});
			On<long, int>("feedChicken", delegate (long accountId, int total)
			{
				_manager.FeedChicken(accountId, total);
			});
			On<long, ThreeCardsHand>("flipCards", delegate (long accountId, ThreeCardsHand hand)
			{
				_manager.FlipCards(accountId, hand);
			});
			// Removes any handler already registered for "message", so that only the handler below
			// receives it.
			base.Off("message");
			On<JToken, int>("message", delegate (JToken content, int messageType)
			{
				string message;
				if (content == null)
				{
					message = string.Empty;
				}
				else if (content.Type == JTokenType.String)
				{
					message = content.ToObject<string>();
				}
				else
				{
					MessageObj messageObj = content.ToObject<MessageObj>();
					// Same conversion as for playerLeave: a MessageObj is turned into text, and a
					// null one gives empty text.
					message = messageObj != null ? Utils.MappingMessage(messageObj.Code, messageObj.Prms, null) : string.Empty;
				}
				// In the lobby there is no table view to show the text, so GameManager hides the
				// loading screen and shows the text itself; otherwise the manager shows it.
				if (BDontDestroySingleton<GameManager>.Instance.IsInLobby)
				{
					BDontDestroySingleton<GameManager>.Instance.HideLoading();
					BDontDestroySingleton<GameManager>.Instance.ShowMessage(message, messageType);
				}
				else
				{
					_manager.Message(message, messageType);
				}
			});
			On<MessageObj, int>("playerMessage", delegate (MessageObj messageObj, int messageType)
			{
				// Turns the message code and its params into display text before forwarding it.
				string message = Utils.MappingMessage(messageObj.Code, messageObj.Prms, null);
				_manager.PlayerMessage(message, messageType);
			});
			On<string, int, int>("error", delegate (string message, int code, int errorType)
			{
				_manager.Error(message, code, errorType);
			});
			On<int, string, string>("recieveMessage", delegate (int accountId, string accountName, string message)
			{
				_manager.RecieveMessage(accountId, accountName, message);
			});
			On<string>("stopHub", delegate (string message)
			{
				_manager.StopHub(message);
			});
			On<string>("forceLogout", delegate (string message)
			{
				_manager.ForceLogout(message);
			});
		}

		public void Bet(int amount)
		{
			// The empty callback ignores the server's reply, so this method returns nothing about
			// whether the bet succeeded.
			Call("Bet", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			}, amount);
		}

		public void BetOthers(long toAccountId, int amount)
		{
			Call("BetOthers", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			}, toAccountId, amount);
		}

		public void AcceptBet(long fromAccountId, bool accepted)
		{
			Call("AcceptBet", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			}, fromAccountId, accepted);
		}

		public void FeedChicken()
		{
			Call("FeedChicken", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			});
		}

		public void FlipCard()
		{
			// The server method is named "Flip", not "FlipCard".
			Call("Flip", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			});
		}

		public void SellOwner(bool isAccept)
		{
			// The bool is sent as the only argument, giving the owner's answer to the offer to
			// sell.
			Call("SellOwner", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			}, isAccept);
		}

		public void BuyOwner()
		{
			Call("BuyOwner", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
			});
		}
	}
}

/*
 * Connects the client to a tournament poker game hub and relays traffic both ways. Init picks the
 * hub URL from the tour type and connects with the connector's auth cookie. It also binds a first
 * JoinRoom handler and an ErrorMessage handler. ClientListener later rebinds JoinRoom and binds
 * every table event, forwarding each one to the TourPokerManager it was given, but only while
 * TourPokerManager.Instance is set. The public Call wrappers send player actions, most of them
 * tagged with _tourId, which Init, FakeSession, PlayerRegister and JoinRoom keep current.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Manager.Tournament.PokerTournament;
using Assets.Scripts.Model.Tournament.PokerTournament;
using BestHTTP.SignalR;
using Newtonsoft.Json;
using DraleTiaPlugin.Hubs;
using UnityEngine;

namespace Assets.Scripts.Server.Tournament
{
	public class PokerTourHub : BaseHub
	{
		#region Property & Field

		/// <summary>
		/// Set only by ClientListener; until then it is null. Handlers call it only after checking
		/// TourPokerManager.Instance, so it is the stored manager, not Instance, that receives each
		/// event.
		/// </summary>
		private TourPokerManager _manager;
		/// <summary>
		/// Tournament id sent with most hub calls. Overwritten by Init, FakeSession, PlayerRegister
		/// and every JoinRoom event, so the latest of these decides which tournament later calls
		/// target.
		/// </summary>
		private long _tourId;
		/// <summary>
		/// Latest session from a JoinRoom event, or a local one built by FakeSession with IsFake
		/// set.
		/// </summary>
		public GameSession Session;

	    /// <summary>
	    /// Cleared by each Init and set only by the ErrorMessage handler, for the codes that end or
	    /// void the tournament: -334, -335, -314 and -22005.
	    /// </summary>
	    public bool TourHasError;
		#endregion

		#region Constructor

		/// <summary>
		/// Passes "GameHub" to the base hub as its name.
		/// </summary>
		public PokerTourHub() : base("GameHub")
		{

		}

		#endregion

		#region Override hub methods

		public override void InitDone()
		{
			// Ends the loading indicator shown by Init once the hub reports it is ready.
			BDontDestroySingleton<GameManager>.Instance.HideLoading();
		}

		public override void OnClosed()
		{
			base.OnClosed();
			// Hides loading here too, so a connection that closes before InitDone does not leave
			// the indicator up.
			BDontDestroySingleton<GameManager>.Instance.HideLoading();
		}

		public override void OnReconnected()
		{
			base.OnReconnected();
			BDontDestroySingleton<GameManager>.Instance.OnGameReconnected();
		}

		public override void OnReconnecting()
		{
			base.OnReconnecting();
			BDontDestroySingleton<GameManager>.Instance.OnGameReconnecting();
		}

        /// <summary>
        /// Any server message first clears loading, then shows the mapped text for 3 seconds.
        /// </summary>
        public override void OnMessageServer(DraleTiaPlugin.MessageObj messageObj, int timeOut = 3)
        {
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
            BDontDestroySingleton<GameManager>.Instance.ShowMessage(Utils.MappingMessage(messageObj.Code, messageObj.Prms, messageObj.Content), 3.0f);
        }
		#endregion

		#region public methods

		/// <summary>
		/// Must run before ClientListener: it stores the id, clears TourHasError, connects, and
		/// installs the JoinRoom handler that ClientListener later replaces.
		/// </summary>
		public void Init(ETourType type, long tournamentId)
        {
            _tourId = tournamentId;

		    TourHasError = false;

			Reset();

			// Removing the old JoinRoom handler first keeps repeated Init calls from stacking
			// handlers for the same event.
			Off("JoinRoom");

            // Before a table manager exists, joining only records the session and its tournament
            // id, replacing the id passed to Init, then switches the menu to the poker tournament
            // game.
            On<GameSession>("JoinRoom", session =>
            {
                Session = session;
                _tourId = session.TournamentID;
                BDontDestroySingleton<GameManager>.Instance.MenuManager.ChooseGame(GameManager.EGame.PokerTournament);
            });

			// Stays visible until InitDone, OnClosed or OnMessageServer hides it.
			BDontDestroySingleton<GameManager>.Instance.ShowLoading();

			// Tour types outside Room1 to Room5 fall through the switch, so InitClient receives
			// this empty string as the URL.
			var url = string.Empty;
            switch (type)
            {
                case ETourType.Room1:
                    url = GameManager.GameConfig.DomainConfig.TourPokerHub50KUrl;
					break;
                case ETourType.Room2:
                    url = GameManager.GameConfig.DomainConfig.TourPokerHub100KUrl;
					break;
				case ETourType.Room3:
                    url = GameManager.GameConfig.DomainConfig.TourPokerHub200KUrl;
                    break;
                case ETourType.Room4:
                    url = GameManager.GameConfig.DomainConfig.TourPokerHub10KUrl;
                    break;
                case ETourType.Room5:
                    url = GameManager.GameConfig.DomainConfig.TourPokerHub500KUrl;
                    break;
            }
			// The hub itself is passed as the last argument, so the base can route the InitDone,
			// OnClosed and reconnect overrides above back to this instance.
			InitClient(Name, url, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie, this);

			// Maps the server code in result.c to a message text; codes not listed leave err empty
			// and show nothing. For example, c = -99 shows the busy text and leaves TourHasError
			// unchanged, while c = -314 shows its text and sets TourHasError.
			On<ErrorMessage>("ErrorMessage", result =>
			{
				var err = string.Empty;
			    switch (result.c)
			    {
			        case -334:
                        err = "Giải đấu đã kết thúc";
			            TourHasError = true;
			            break;
                    case -335:
			            err = "Giải đấu đã bị hủy";
			            TourHasError = true;
			            break;
			        case -99:
                        err = "Hệ thống đang bận xin vui lòng quay lại sau";
			            break;
                    case -339:
                        err = "Bạn đã đăng ký giải đấu";
                        break;
                    case -340:
                        err = "Bạn đã hết số lần đăng ký tham gia giải đấu này";
                        break;
                    case -314:
                        err = "Giải đấu không tồn tại";
                        TourHasError = true;
                        break;
                    case -229:
                        err = "Số lượng người chơi đã đầy";
                        break;
                    case -228:
                        err = "Hết thời gian đăng ký giải đấu";
                        break;
                    case -51:
                        err = "Tài khoản không đủ số dư";
                        break;
                    case -22004:
                        err = "Bạn không thể tham gia giải đấu";
                        break;
                    case -22005:
                        err = "Giải đấu bị hủy vì không đủ người chơi";
                        TourHasError = true;
                        // With a table manager present, this code also opens a confirmer whose
                        // confirm action restarts the game. Because err is set, the 3-second
                        // message below is still shown as well.
                        if (TourPokerManager.Instance != null)
                        {
                            BDontDestroySingleton<GameManager>.Instance.MessageConfirmer.Show(err, BDontDestroySingleton<GameManager>.Instance.RestartGame);
                        }
                        break;
                    case -22001:
                        err = "Hết thời gian thực hiện action";
                        break;
                    case -22003:
                        err = "Tài khoản đã đăng ký tham gia giải đấu";
                        break;
                    case -22007:
                        err = "Phiên chơi của bạn chưa kết thúc. Xin vui lòng quay lại sau ít phút nữa";
                        break;
                    case -22008:
                        err = "Không thể đăng kí tour VIP";
                        break;
                    // This code sets no text, so it only opens the final table view. It reaches
                    // Instance only when a table manager exists, like the other branches.
                    case -22009:
                        if (TourPokerManager.Instance != null)
                        {
                            TourPokerManager.Instance.ShowTableFinal();
                        }
                        break;
			    }
                // Skipping empty text keeps codes such as -22009, which only act on the table,
                // from showing a blank message.
                if(!string.IsNullOrEmpty(err))
                    GameManager.Instance.ShowMessage(err, 3.0f);
			});
		}

		/// <summary>
		/// Builds a local session with one waiting player, the current account, and IsFake set, so
		/// a view can be shown with a countdown of remainTime before any JoinRoom arrives. It does
		/// not contact the server.
		/// </summary>
		public void FakeSession(int remainTime, long tournamentId)
		{
		    Session = new GameSession
		    {
		        Players = new List<PlayerModel>
		        {
		            new PlayerModel
		            {
		                Account = GameManager.Instance.AccountInfo,
		                AccountId = GameManager.Instance.AccountInfo.AccountID,
		                PlayerStatus = PlayerStatus.Waiting,
		                Chips = 10000
		            }
		        },
		        IsFake = true,
		        RemainTime = remainTime,
		        TournamentID = tournamentId
		    };
		    _tourId = tournamentId;
		}

		/// <summary>
		/// Call after Init, once a table manager exists. Every handler bound here forwards its
		/// arguments unchanged to the stored manager and drops the event while
		/// TourPokerManager.Instance is unset.
		/// </summary>
		public void ClientListener(TourPokerManager manager)
		{
			_manager = manager;

		    // Replaces the menu-switching JoinRoom handler from Init so joins now go to the table
		    // manager instead.
		    Off("JoinRoom");

            On<GameSession>("JoinRoom", session =>
                {
                    // Session and _tourId are still updated even when no manager instance exists,
                    // so later calls use the joined tournament.
                    Session = session;
                    _tourId = session.TournamentID;
                    if (TourPokerManager.Instance)
                    {
                        _manager.JoinRoom(Session);
                    }
                });

            On<PlayerModel, GameSession>("PlayerJoinRoom", (player, session) =>
                {
                    if (TourPokerManager.Instance)
                    {
                        _manager.PlayerJoinRoom(player, session);
                    }
                });

			On<long>("PlayerLeave", (accountId) =>
				{
                    if (TourPokerManager.Instance)
                    {
                        _manager.PlayerLeave(accountId);
                    }
				});

            On<PokerPlayerStatus>("updateConnectionStatus", (playerStatus) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.UpdateConnectionStatus(playerStatus);
                }
            });


			On<long>("PlayerRegisterLeave", (accountId) =>
				{
                    if (TourPokerManager.Instance)
                    {
                        _manager.PlayerRegisterLeave(accountId);
                    }
				});

			On<List<PokerBlindAction>>("PlayerBlind", results =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.PlayerBlind(results);
                }
			});

            On<List<PokerBlindAction>>("TaxAnt", results =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.TaxAnt(results);
                }
                
            });

            On<int, GameSession>("Division", (interval, session) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.Division(interval, session);
                }
                
            });
			On<int, GameSession>("ChangePhrase", (time, session) =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.ChangePhrase(time, session);
                }
                
			});
			On<int, PokerState>("StartActions", (time, state) =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.StartActions(time, state);
                }
                
			});

            On<long, PokerRoundDetail, int, PlayerModel>("FinishActions", (accountId, actionDetail, pot, player) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.FinishActions(accountId, actionDetail, pot, player);
                }
                
            });

			On<long>("PlayerJoinAnotherTable", (accountId) =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.PlayerJoinAnotherTable(accountId);
                }
                
			});

            On<long, long, long, long>("refund", (accountId, amount, chips, pot) =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.Refund(accountId, amount, chips, pot);
                }
                
			});

            On<long, long>("ChangeDealer", (olderDealer, dealer) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.ChangeDealer(olderDealer, dealer);
                }
                
            });

            On<PokerJackpot>("WinJackPot", model =>
		    {
                if (TourPokerManager.Instance)
                {
                    _manager.WinJackPot(model);
                }
		    });

            On<int>("TourPaused", remainTime =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.TourPaused(remainTime);
                }
            });

			On<List<Ranking>>("TourFinished", rankings =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.TourFinished(rankings);
                }
                
			});

			On<TournamentInfo>("TourInfo", info =>
			{
                if (TourPokerManager.Instance)
                {
                    _manager.TourInfo(info);
                }
                
			});

            On<long, List<Card>>("playerFlipCards", (accountId, cards) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.PlayerFlipCards(accountId, cards);
                }
            });

            On<int, string, string>("recieveMessage", (accountId, accountName, message) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.RecieveMessage(accountId, accountName, message);
                }
            });

            On<int>("Disconnect", (errorCode) =>
            {
                if (TourPokerManager.Instance)
                {
                    _manager.Disconnect(errorCode);
                }
            });
		}

		public void PlayNow()
		{
			// Every Call here passes an empty result callback, so server return values for these
			// actions are ignored; only GetTournamentInfo reads its result.
			Call("PlayNow", ((hub, originalMessage, result) => {}), _tourId);
		}

		public void PlayerRegister(long tournamentId)
		{
			// Stores the id first so that later RegisterLeave, PlayNow and other calls target the
			// tournament just registered for.
			_tourId = tournamentId;
			Call("PlayerRegister", ((hub, originalMessage, result) => {}), tournamentId);
		}

		public void RegisterLeave()
		{
			Call("RegisterLeave", ((hub, originalMessage, result) => {}), _tourId);
		}

		public void Bet(long amount, PokerActions action)
		{
			// Arguments are positional, so this order (amount, action, tournament id) must match
			// the server method's parameters.
			Call("Bet", (hub, originalMessage, result) => {}, amount, action, _tourId);
		}

		public void CheckTournament()
		{
			Call("CheckTournament", (hub, originalMessage, result) => {}, _tourId);
		}

		public void GetTournamentInfo(Action<PokerTournamentInfo> callBack)
		{
			// The return value is re-encoded to JSON with the hub's default encoder and then
			// parsed with Newtonsoft into PokerTournamentInfo. The callback runs only when the
			// server answers and must not be null.
			Call("GetTournamentInfo", (hub, originalMessage, result) =>
			{
			    callBack.Invoke(JsonConvert.DeserializeObject<PokerTournamentInfo>(DefaultEncoder.Encode(result.ReturnValue)));
			}, _tourId);
		}

		public void RegisterAuto(PokerAuto action)
		{
			// Unlike Bet, the tournament id comes first here, followed by the action.
			Call("RegisterAuto", (hub, originalMessage, result) => {}, _tourId, action);
		}

		public void FlipCards()
		{
			Call("FlipCards", (hub, originalMessage, result) => {}, _tourId);
		}

        public void SendMessage(string message)
        {
            // Sends only the text, with no tournament id; replies arrive through the
            // recieveMessage handler bound in ClientListener.
            Call("SendMessage", (hub, originalMessage, result) => { }, message);
        }

		#endregion
	}
}

/*
 * Runs the Tala card table screen. Start wires the action buttons to TalaHub requests, and server
 * callbacks (join, deal, turn timer, card moves, results, chat) turn into updates on the seat
 * views in PlayerManagers. JoinGame must run first: it stores the session, timer, account and
 * local player that Init and most callbacks read. Each other player's server position maps to a
 * seat index relative to the local player, who always uses seat 0. A pool of face-down card
 * objects backs the deal animations, and a count of cards left to draw drives IsChot.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using System.Linq ;
using Assets.Scripts.Manager.CommonCardGame ;
using Assets.Scripts.Manager.Lobby ;
using Assets.Scripts.Model ;
using Assets.Scripts.Model ;
using Assets.Scripts.Model.CardGameJackpot ;
using Assets.Scripts.Model.Tala ;
using Assets.Scripts.Server ;
using DG.Tweening ;
using UnityEngine ;
using UnityEngine.UI ;

namespace Assets.Scripts.Manager.Tala
{
    public class TalaNewManager : BSingleton<TalaNewManager>
    {
        /// <summary>
        /// Set true at the end of StartGame and of a restored turn in Init, and set false when
        /// results are shown.
        /// </summary>
        public bool IsStartGame ;
        public Vector3 PosTakeCard ;

        /// <summary>
        /// Latest session snapshot. JoinGame, StartGame and ShowResult replace it, and seat
        /// mapping, balances and the draw counter read from it.
        /// </summary>
        public TalaGameSession Session ;
        /// <summary>
        /// Pending turn timer given to JoinGame. Init only replays it when AccountId is above zero,
        /// then zeroes AccountId.
        /// </summary>
        public TimerGame Timer ;

        /// <summary>
        /// The local player's model. JoinGame sets it before any seat mapping, because
        /// ConvertPosFromServer needs its Position for every other player.
        /// </summary>
        private TalaPlayerModel _myPlayer ;
        private AccountModel _accountInfo ;

        /// <summary>
        /// Cards still left to draw. ShowNumTakeCard sets it from the session, and BocBai counts it
        /// down without going below zero.
        /// </summary>
        private int _numTakeCard ;
        /// <summary>
        /// Set by StartActionTimer when HA_BAI is among the allowed actions, or by DANH_BAI after
        /// it. Cleared when a game starts or Init runs.
        /// </summary>
        public bool IsHaBai ;
        /// <summary>
        /// True when the cards left to draw equal the number of seated players. AnBai reads it to
        /// pick the special eat messages.
        /// </summary>
        public bool IsChot ;
        public TalaHub TalaHub ;

        public GameObject PanelGame ;
        public GameObject CardTemp ;

        public GameObject PanelPlayers ;

        public GameObject ObjTakeCard ;

        /// <summary>
        /// Toggles what the back button does. When true the next press asks to leave; when false it
        /// cancels a registered leave.
        /// </summary>
        private bool _isLeaveRoom = true ;

        public Image BackGround ;
        [SerializeField]
        public Sprite BgVipSprite ;
        [SerializeField]
        public Sprite BgNormalSprite ;

        public Button BtnFight ;
        public Button BtnTakeCard ;
        public Button BtnSendCard ;
        public Button BtnUltimateWin ;
        public Button BtnEnd ;
        public Button BtnAutoEnd ;
        public Button BtnSort ;
        public Button BtnEatCard ;
        public Button BtnLoc ;
        public Button BtnBack ;

        /// <summary>
        /// Built in Start from TempCardSprites by ConvertCardSprites, not assigned in the
        /// Inspector.
        /// </summary>
        [HideInInspector]
        public List< Sprite > CardSprites ;
        public List< Sprite > TempCardSprites ;
        public Sprite CardHide ;

        /// <summary>
        /// Reusable face-down card objects for the deal animations. GetCardHide takes inactive ones
        /// or grows the list.
        /// </summary>
        public List< GameObject > PoolCardHideObj ;

        /// <summary>
        /// Seat views. Index 0 is always the local player, and indices 1 to 3 are the other seats
        /// as computed by ConvertPosFromServer.
        /// </summary>
        public List< TalaPlayerManager > PlayerManagers ;

        public FlashMessageManager FlashMessage ;
        public FlashMessageManager NotifyMessage ;

        public Text TxtNumCardTake ;
        /// <summary>
        /// Single card value sent with DanhBai when BtnFight is pressed.
        /// </summary>
        public int CardValue ;
        /// <summary>
        /// Card values sent with KyGui and HaBaiInHand. DanhBai removes the played value, and it is
        /// cleared after the local player's HaBai or KyGui and when HA_BAI is offered.
        /// </summary>
        public List< int > CardValues ;
        public int BetValue ;
        public MoneyType MoneyType ;
        public Sprite SprU ;
        public Sprite SprUKhan ;
        public Sprite SprUDen ;
        public Sprite SprNhi ;
        public Sprite SprBa ;
        public Sprite SprBet ;

        // Use this for initialization
        private void Start()
        {
            // Must run before any seat shows cards, since seats may look up sprites in this
            // converted order.
            CardSprites = ConvertCardSprites() ;
            BDontDestroySingleton< QuickLinkLoader >.Instance.InitQuickLink( 8 , "Canvas" , LIST_JACKPOT_TYPE.SLOT ) ;
            // The hub is expected to be the current game hub set up elsewhere. The cast throws if
            // it is a different hub type.
            TalaHub = ( TalaHub ) BDontDestroySingleton< GameManager >.Instance.CurGameHub ;
            TalaHub.Init() ;
            TalaHub.ClientListener( this ) ;

            // In solo mode seats 1 and 3 are hidden. This matches ConvertPosFromServer, which puts
            // every opponent at seat 2 in that mode.
            if ( BDontDestroySingleton< GameManager >.Instance.CurGame == GameManager.EGame.TalaSolo )
            {
                PlayerManagers[1].gameObject.SetActive( false ) ;
                PlayerManagers[3].gameObject.SetActive( false ) ;
            }
            // The no-argument RegisterLeaveRoom is bound, so each press toggles between requesting
            // and cancelling a leave.
            BtnBack.onClick.AddListener( RegisterLeaveRoom ) ;
            BtnSort.onClick.AddListener( TalaHub.SortHandCards ) ;
            BtnFight.onClick.AddListener( () =>
            {
                TalaHub.DanhBai( CardValue ) ;
            });
            BtnTakeCard.onClick.AddListener( TalaHub.BocBai ) ;
            BtnLoc.onClick.AddListener( TalaHub.BocBai ) ;
            // Buttons are hidden before the request, so the eat or lay-down action cannot be sent
            // twice while waiting for the server.
            BtnEatCard.onClick.AddListener(() =>
            {
                DisableButton() ;
                TalaHub.AnBai() ;
            });
            BtnAutoEnd.onClick.AddListener(() =>
            {
                DisableButton() ;
                TalaHub.HaBai() ;
            });
            BtnSendCard.onClick.AddListener(() =>
            {
                TalaHub.KyGui( CardValues ) ;
            });
            BtnEnd.onClick.AddListener(() =>
            {
                TalaHub.HaBaiInHand( CardValues ) ;
            });
            BtnUltimateWin.onClick.AddListener( TalaHub.UThuong ) ;
            PoolCardHideObj = new List<GameObject>() ;
            // Accounts with a NORMELOR balance of 1000 or less open the room picker on COIN.
            BSingleton<ChooseRoomManager>.Instance.Init( BDontDestroySingleton<GameManager>.Instance.CurGame,
                BDontDestroySingleton< GameManager >.Instance.AccountInfo.NormelorBalance <= 1000
                    ? GameManager.EMoneyType.COIN
                    : GameManager.EMoneyType.RICK ) ;
            BSingleton<HeaderManager>.Instance.Show() ;
            // The table stays hidden until JoinGame activates it.
            PanelGame.SetActive( false ) ;
        }

        /// <summary>
        /// Rebuilds the table from Session, so JoinGame must have set Session, Timer and
        /// _accountInfo first. Seats and pooled cards are reset, room info and players are mapped,
        /// and all action buttons are hidden. A non-playing local player gets a waiting message
        /// chosen by player count and game state. If Timer holds a turn, the running game is
        /// restored.
        /// </summary>
        public void Init()
        {
            ObjTakeCard.SetActive( false ) ;
            foreach (var t in PlayerManagers)
            {
                t.Init() ;
            }
            foreach( var objHide in PoolCardHideObj )
            {
                objHide.SetActive( false) ;
            }

            // Needs BetValue, which JoinGame sets from Session.MinBet before calling Init.
            MappingRoomInfo() ;
            MappingPlayer( Session.Players ) ;
            DisableButton() ;
            Utils.Disable( BtnSort ) ;

            if ( _myPlayer.Status != PlayerStatus.PLAYING )
            {
                NotifyMessage.Hide() ;
                FlashMessage.ShowMessage( Session.CountPlayers == 1 ? "Bàn chơi không đủ người. Xin vui lòng đợi" : Session.IsPlaying? "Ván chơi đang diễn ra, vui lòng đợi ván sau" : "CHỜ VÁN MỚI" , 3 , 0 ) ;
            }

            IsHaBai = false ;
            // An AccountId above zero means a turn is already running, so the hand, played cards
            // and timer are restored.
            if ( Timer.AccountId > 0 )
            {
                var countCardUser = 0 ;

                foreach ( var item in Session.Players )
                {
                    // Counts cards in every player's hand. If all hands are empty, nothing has
                    // been dealt, and FakeCardPlayed is skipped.
                    countCardUser += item.Value.HandCards.Count ;
                    if ( item.Key == _myPlayer.AccountId && item.Value.Status == PlayerStatus.PLAYING )
                    {
                        PlayerManagers[0].ShowCard( item.Value.HandCards , true ) ;
                        BtnSort.gameObject.SetActive( true ) ;
                        Utils.Enable( BtnSort ) ;
                    }
                }
                if ( countCardUser > 0 && Session.IsPlaying )
                {
                    FakeCardPlayed( Session ) ;
                }

                StartActionTimer( Timer.AccountId , Timer.Time , Timer.AllowedActions ) ;
               
                IsStartGame = true ;
                // Zeroed so a later Init does not replay the same timer.
                Timer.AccountId = 0 ;
            }
        }
        /// <summary>
        /// Reads only the first ';' entry, which must have exactly three comma-separated fields:
        /// account id, name and value. For example "12,abc,5000;…" shows 5000 on the seat whose
        /// AccountId is 12. long.Parse throws if the id or value is not numeric.
        /// </summary>
        public void ShowWinJacpot( string jackpotMessage )
        {
            var arrPlayer = new List< string >( jackpotMessage.Split( new[]{';'} ) ) ;
            if ( arrPlayer.Count == 0 ) return ;

            var playerInfo = new List< string >( arrPlayer[0].Split( new[] {','} ) ) ;
            if ( playerInfo.Count != 3 ) return ;
            var temp = new Jackpot
            {
                AccountId = long.Parse( playerInfo[0] ) ,
                Username = playerInfo[1] ,
                JackpotValue = long.Parse( playerInfo[2] )
            } ;
            foreach ( var item in PlayerManagers )
            {
                if ( item.AccountId == temp.AccountId )
                {
                    item.ShowWinJackpot( temp.JackpotValue ) ;
                    break ;
                }
            }
        }

        /// <summary>
        /// Hides repeated eaten-card images. If images 0 and 1 share a sprite, images 1 and 2 are
        /// hidden. If 1 and 2 share one, only 2 is hidden.
        /// </summary>
        public void CheckDupplicateCardEat( TalaPlayerManager player )
        {
            if ( player.CardEatImages[0].sprite == player.CardEatImages[1].sprite )
            {
                player.CardEatImages[1].gameObject.SetActive( false ) ;
                player.CardEatImages[2].gameObject.SetActive( false ) ;
            }
            if ( player.CardEatImages[1].sprite == player.CardEatImages[2].sprite )
            {
                player.CardEatImages[2].gameObject.SetActive( false ) ;
            }
        }

        /// <summary>
        /// Restores the table for a player joining a game in progress. It sets the draw counter and
        /// IsChot, shows each player's discard row and the owner marker, and shows laid-down groups
        /// on the matching seats.
        /// </summary>
        public void FakeCardPlayed( TalaGameSession session )
        {
            _numTakeCard = ShowNumTakeCard( session ) ;
            IsChot = _numTakeCard == session.Players.Count ;
            MappingCountTake( _numTakeCard ) ;
            MappingBaiRac( session.Players ) ;
            ChangeHaDau( session.OwnerId ) ;
            foreach ( var item in session.Players )
            {
                if ( item.Key == _myPlayer.AccountId )
                {
                    if ( item.Value.BaiHa.Count > 0 )
                    {
                        PlayerManagers[0].ShowHaBai( item.Value.BaiHa ) ;
                    }
                }
                else
                {
                    var pos = ConvertPosFromServer( item.Value.Position , _myPlayer.Position ) ;
                    if ( item.Value.BaiHa.Count > 0 )
                    {
                        PlayerManagers[pos].ShowHaBai( item.Value.BaiHa ) ;
                    }
                }
            }
        }

        /// <summary>
        /// Derives the draw pile size as 13 cards per active player minus every card held,
        /// discarded or laid down. For example, 4 active players give 52. If each holds 9 cards and
        /// has discarded 1, with nothing laid down, 52 − 40 leaves 12.
        /// </summary>
        public int ShowNumTakeCard( TalaGameSession session )
        {
            var numTake = session.CountActivePlayer * 13 ;
            foreach ( var player in session.Players )
            {
                numTake -= player.Value.HandCards.Count + player.Value.BaiRac.Count ;
                foreach ( var item in player.Value.BaiHa )
                {
                    numTake -= item.Cards.Count ;
                }
            }
            return numTake ;
        }

        /// <summary>
        /// Sorting is disabled first, so the sort button cannot be pressed again while seat 0
        /// reorders the given cards.
        /// </summary>
        public void SortingCard( List< TalaCard > cards )
        {
            Utils.Disable( BtnSort ) ;
            PlayerManagers[0].SortingCard( cards ) ;
        }

        /// <summary>
        /// Sets the toggle explicitly, then runs the same request-or-cancel step as the back
        /// button.
        /// </summary>
        private void RegisterLeaveRoom( bool isLeave )
        {
            _isLeaveRoom = isLeave ;
            RegisterLeaveRoom() ;
        }

        public void RegisterLeaveRoom()
        {
            if ( _isLeaveRoom )
            {
                // The flag flips to false right away, without waiting for the callback. A second
                // press therefore cancels even if the leave request is still pending.
                TalaHub.LeaveGame( isSuccess =>
                {
                    if ( isSuccess )
                    {
                        FlashMessage.ShowMessage( "Bạn đã đăng kí rời bàn. Ấn quay lại để hủy đăng kí" , 5 , 0 ) ;
                    }
                });
                _isLeaveRoom = false ;
            }
            else
            {
                TalaHub.UnregisterLeaveRoom() ;
                _isLeaveRoom = true ;
            }
        }

        /// <summary>
        /// Always shows the message for 5 seconds; the timeout argument is not used.
        /// </summary>
        public void Message( string message , int timeout )
        {
            FlashMessage.ShowMessage( message , 5 , 0 ) ;
        }

        /// <summary>
        /// Only the seat matching a positive accountId shows the countdown, and every other seat is
        /// hidden. An accountId of 0 hides the timers on all seats.
        /// </summary>
        private void ShowTimer( long accountId , int timer )
        {
            foreach ( var item in PlayerManagers )
            {
                if ( item.AccountId == accountId && accountId > 0 )
                {
                    item.ShowTimer( timer ) ;
                }
                else
                {
                    item.HideTimer() ;
                }
            }
        }

        /// <summary>
        /// Refreshes name, avatar and balance on each seat without touching cards or viewer state.
        /// The balance is NormelorBalance for NORMELOR rooms and CoinBalance otherwise.
        /// </summary>
        private void RenderPlayer( Dictionary< long , TalaPlayerModel > playerModels )
        {
            foreach ( var item in playerModels )
            {
                var ac = item.Value.Account ;
                if ( item.Key == _myPlayer.AccountId )
                {
                    PlayerManagers[0].SetPlayerInfo( ac.AccountID , ac.NickName , Session.MoneyType == MoneyType.NORMELOR ? ac.NormelorBalance : ac.CoinBalance,ac.AvatarID) ;
                }
                else
                {
                    var pos = ConvertPosFromServer( item.Value.Position , _myPlayer.Position ) ;
                    PlayerManagers[pos].SetPlayerInfo( ac.AccountID , ac.NickName , Session.MoneyType == MoneyType.NORMELOR ? ac.NormelorBalance : ac.CoinBalance,ac.AvatarID ) ;
                }
            }
        }

        /// <summary>
        /// Maps players to seats and refreshes the local player reference and _currentBalance.
        /// Other players are placed using _myPlayer.Position. Dictionary order can reach them
        /// before the local entry, which is why JoinGame sets _myPlayer beforehand. Viewers are
        /// drawn blurred, and card counts only show for playing seats that hold cards.
        /// </summary>
        public void MappingPlayer( Dictionary< long , TalaPlayerModel > playerModels )
        {
            foreach ( var item in playerModels )
            {
                var ac = item.Value.Account ;
                if ( item.Key == _accountInfo.AccountID )
                {
                    _myPlayer = item.Value ;
                    _currentBalance = Session.MoneyType == MoneyType.NORMELOR ? _myPlayer.Account.NormelorBalance : _myPlayer.Account.CoinBalance ;
                    PlayerManagers[0].SetPlayerInfo( ac.AccountID , ac.NickName , _currentBalance, ac.AvatarID ) ;
                    if ( item.Value.Status == PlayerStatus.PLAYING )
                    {
                        PlayerManagers[0].ShowCard( item.Value.HandCards , true ) ;
                    }
                    PlayerManagers[0].BlearPlayer( item.Value.Status ==  PlayerStatus.VIEWER ) ;
                }
                else
                {
                    var pos = ConvertPosFromServer( item.Value.Position , _myPlayer.Position ) ;
                    PlayerManagers[pos].SetPlayerInfo( ac.AccountID , ac.NickName , Session.MoneyType == MoneyType.NORMELOR ? ac.NormelorBalance : ac.CoinBalance, ac.AvatarID ) ;
                    PlayerManagers[pos].BlearPlayer( item.Value.Status == PlayerStatus.VIEWER ) ;
                    if(item.Value.Status == PlayerStatus.PLAYING && item.Value.HandCards.Count > 0 )
                    PlayerManagers[pos].MappingCardCount() ;
                }
            }
        }

        public void MappingRoomInfo()
        {
            // ConvertGameRule returns null for rules without a label, and then the " / rule"
            // suffix is left off.
            var gameRule = ConvertGameRule( Session.Rule ) ;
            var ruleRoomInfo = "Bàn " + ( Session.MoneyType == MoneyType.NORMELOR ? "Vip: " : "Thường: " ) + Session.Name + (string.IsNullOrEmpty(gameRule) ? string.Empty : " / " + gameRule);
            var betRoomInfo = "Mệnh giá: " + Utils.NumberGroup( BetValue ) ;
            var id = "Phiên: #" +Session.CurrentGameLoopId ;
            BSingleton<CardGameBackgroundManager>.Instance.MappingRoomInfo( ruleRoomInfo,betRoomInfo, id,string.Empty ) ;
        }

        /// <summary>
        /// Hides every action button except the sort button. Sorting is enabled or disabled
        /// separately by the callers.
        /// </summary>
        private void DisableButton()
        {
            BtnFight.interactable = false;
            BtnFight.gameObject.SetActive( false ) ;
            BtnTakeCard.gameObject.SetActive( false ) ;
            BtnUltimateWin.gameObject.SetActive( false ) ;
            BtnSendCard.gameObject.SetActive( false ) ;
            BtnEatCard.gameObject.SetActive( false ) ;
            BtnEnd.gameObject.SetActive( false ) ;
            BtnAutoEnd.gameObject.SetActive( false ) ;
            BtnLoc.gameObject.SetActive( false ) ;
        }

        /// <summary>
        /// On failure, an empty CardValues selection gets its own message instead of the generic
        /// invalid-play one.
        /// </summary>
        public void DanhBaiConfirm( bool isSuccess )
        {
            if ( isSuccess == false )
            {
                FlashMessage.ShowMessage( CardValues.Count == 0 ? "Bạn phải chọn một quân bài để đánh" : "Đánh bài không hợp lệ" ,3 , 0 ) ;
            }
        }

        /// <summary>
        /// A count of 0 hides the draw pile marker. Any other count shows it, and negative counts
        /// leave the text empty.
        /// </summary>
        public void MappingCountTake( int count )
        {
            if ( count == 0 )
            {
                ObjTakeCard.SetActive( false ) ;
            }
            else
            {
                ObjTakeCard.SetActive( true ) ;
                TxtNumCardTake.text = count <= 0 ? string.Empty : count + string.Empty ;
            }
        }

        public void KyGuiConfirm( bool isSuccess )
        {
            if ( isSuccess == false)
            {
                FlashMessage.ShowMessage( "Gửi bài không hợp lệ!" , 3 , 0 ) ;
            }
        }

        public void HaBaiConfirm( bool isSuccess )
        {
            if ( isSuccess == false)
            {
                FlashMessage.ShowMessage( "Hạ bài không hợp lệ!" , 3 , 0 ) ;
            }
        }

        /// <summary>
        /// Clears the result display after the delay: the draw marker, seat effects and action
        /// buttons. ShowResult uses 5 seconds, and START_GAME uses 0.
        /// </summary>
        private IEnumerator HideResult( float timer )
        {
            yield return new WaitForSeconds( timer ) ;
            ObjTakeCard.SetActive( false ) ;
            foreach (var t in PlayerManagers)
            {
                t.HideAllEffect() ;
            }
            DisableButton() ;
        }

        /// <summary>
        /// Entry point when the server puts this client at a table. The room picker and header are
        /// swapped for the table, and the session, timer, bet and local player are stored. The
        /// background is picked by money type, and Init runs last because it reads all of these.
        /// Session.Players must contain the local account id, or the indexer throws.
        /// </summary>
        public void JoinGame( TalaGameSession session ,TimerGame timer)
        {
            PanelGame.SetActive( true ) ;
            BSingleton<HeaderManager>.Instance.Hide() ;
            BSingleton<ChooseRoomManager>.Instance.Hide() ;

            FlashMessage.Hide() ;
            _accountInfo = BDontDestroySingleton< GameManager >.Instance.AccountInfo ;
            Session = session ;
            Timer = timer ;
            BetValue = Session.MinBet ;
            _myPlayer = Session.Players[_accountInfo.AccountID] ;
            BDontDestroySingleton< GameManager >.Instance.CurCardGameMinBet = new CardGameMinBet(Session.MinBet, (byte)Session.MoneyType) ;
            
            BackGround.sprite = Session.MoneyType != MoneyType.NORMELOR ? this.BgNormalSprite : BgVipSprite ;
            Init() ;
        }

        /// <summary>
        /// Resets the target seat first, so stale cards or effects from a previous occupant are
        /// cleared before the new player is shown.
        /// </summary>
        public void PlayerJoin( TalaPlayerModel player )
        {
            var ac = player.Account ;
            var pos = ConvertPosFromServer( player.Position , _myPlayer.Position ) ;
            PlayerManagers[pos].Init() ;
            PlayerManagers[pos].SetPlayerInfo( ac.AccountID , ac.NickName , Session.MoneyType == MoneyType.NORMELOR ? ac.NormelorBalance : ac.CoinBalance ,ac.AvatarID) ;
            PlayerManagers[pos].BlearPlayer( player.Status == PlayerStatus.VIEWER ) ;
        }

        /// <summary>
        /// If the local player leaves, the table is hidden and the room picker returns, with the
        /// leave toggle reset so the back button requests a leave again. If someone else leaves,
        /// their seat is reset and seats with a positive AccountId are counted. One or fewer shows
        /// the not-enough-players message.
        /// </summary>
        public void PlayerLeave( long accountId , string message )
        {
            if ( accountId == _myPlayer.AccountId )
            {
                FlashMessage.Hide() ;
                NotifyMessage.Hide() ;
                BDontDestroySingleton<GameManager>.Instance.ShowMessage(message , 3f ) ;
                PanelGame.SetActive( false ) ;
                _isLeaveRoom = true ;
                BSingleton<HeaderManager>.Instance.Show() ;
                BSingleton<ChooseRoomManager>.Instance.Show() ;
            }
            else
            {
                foreach ( var item in PlayerManagers )
                {
                    if ( item.AccountId == accountId )
                    {
                        item.Init() ;
                        break ;
                    }
                }

                var countPlayer = PlayerManagers.Count(x => x.AccountId > 0) ;
                if ( countPlayer <= 1 )
                {
                    NotifyMessage.Hide() ;
                    FlashMessage.ShowMessage( "Bàn chơi không đủ người. Xin vui lòng đợi" , 3 , 0 ) ;
                }
            }
        }

        /// <summary>
        /// Status 2 passes true to ShowLeaveRoom on the matching seat. Any other status passes
        /// false.
        /// </summary>
        public void UpdateConnectionStatus( long accountId , int status )
        {
            foreach ( var item in PlayerManagers )
            {
                if ( item.AccountId == accountId )
                {
                    item.ShowLeaveRoom( status == 2 ) ;
                    break ;
                }
            }
        }

        /// <summary>
        /// ChiaBai runs until its first wait, so the seat Init calls below still happen before any
        /// card animation moves. RenderPlayer then refills seat info after those resets. The draw
        /// counter is rebuilt from the new session, and the owner marker is placed.
        /// </summary>
        public void StartGame( TalaGameSession session )
        {
            Session = session ;
            var id = "#" +Session.CurrentGameLoopId ;
            
            BSingleton<CardGameBackgroundManager>.Instance.MappingRoomInfo( string.Empty,string.Empty , id , string.Empty ) ;
            StartCoroutine(ChiaBai( session.Players )) ;
            foreach (var t in PlayerManagers)
            {
                t.Init() ;
            }
            Utils.Enable( BtnSort ) ;
            
            IsHaBai = false ;
            IsStartGame = false;
            IsChot = false ;
            // With freshly dealt hands and nothing discarded or laid down, this is 13 times the
            // active players minus all cards in hands.
            _numTakeCard = ShowNumTakeCard( Session ) ;
            MappingCountTake( _numTakeCard ) ;
            RenderPlayer( Session.Players ) ;
            ChangeHaDau( Session.OwnerId ) ;
            IsStartGame = true ;
        }

        /// <summary>
        /// A non-null session marks the local player's own play: seat 0 plays the card and it
        /// leaves CardValues. With a null session the play belongs to someone else, and the local
        /// account id is skipped so the local seat is not animated twice.
        /// </summary>
        public void DanhBai( TalaGameSession session , int card , long accountId )
        {
            if ( session != null )
            {
                PlayerManagers[0].DanhBai( card , session ) ;
                CardValues.Remove( card ) ;
            }
            else
            {
                foreach ( var item in PlayerManagers )
                {
                    if ( accountId == item.AccountId && accountId != _myPlayer.AccountId )
                    {
                        StartCoroutine(item.OtherPlayerDanhBai( card )) ;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the draw pile down (never below zero) and sets IsChot once it equals the player
        /// count. For example, 4 players with 5 left drop to 4, so IsChot becomes true. The message
        /// is only shown for the local player. An accountId of 0 is treated as the local player
        /// before the matching seat runs BocBai.
        /// </summary>
        public void BocBai( TalaGameSession session , long accountId )
        {
            if ( _numTakeCard > 0 )
            {
                _numTakeCard-- ;
            }
            MappingCountTake( _numTakeCard ) ;
            if ( _numTakeCard == Session.Players.Count )
                IsChot = true ;
            if ( _myPlayer.AccountId == accountId || accountId == 0 )
            {
                accountId = _myPlayer.AccountId ;
                if ( _numTakeCard == Session.Players.Count )
                {
                    FlashMessage.ShowMessage( "LƯỢT CHỐT" , 3 , 0 ) ;
                }
            }
            foreach (var t in PlayerManagers)
            {
                if (t.AccountId == accountId)
                {
                    t.BocBai(session, accountId) ;
                }
            }
        }

        /// <summary>
        /// With a session, the seat of lastAccountId plays the eaten-card animation, then players
        /// and discard rows are remapped from the new state. Without one, another player ate: seat
        /// 0 shows it if the card came from the local player, otherwise the lastAccountId seat
        /// does. IsChot adds the eaten-on-final-turn messages.
        /// </summary>
        public void AnBai( TalaGameSession session , int card , long accountId , long lastAccountId )
        {
            if ( session != null )
            {
                foreach (var t in PlayerManagers)
                {
                    if ( lastAccountId == t.AccountId )
                    {
                        StartCoroutine(t.BiAnBai( card , accountId )) ;
                        if ( IsChot )
                        {
                            FlashMessage.ShowMessage( "ĂN CHỐT" , 3 , 0 ) ;
                        }
                    }
                }
                MappingPlayer( session.Players ) ;
                MappingBaiRac( session.Players ) ;
            }
            else
            {
                foreach ( var item in PlayerManagers )
                {
                    if ( accountId == item.AccountId && accountId != _myPlayer.AccountId )
                    {
                        if ( lastAccountId == _myPlayer.AccountId )
                        {
                            StartCoroutine(PlayerManagers[ 0 ].BiAnBai( card , accountId )) ;
                            if ( IsChot )
                            {
                                FlashMessage.ShowMessage( "BỊ ĂN CHỐT" , 3 , 0 ) ;
                            }
                        }
                        else
                        {
                            foreach (var t in PlayerManagers)
                            {
                                if ( lastAccountId == t.AccountId )
                                {
                                    StartCoroutine(t.BiAnBai( card , accountId )) ;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The local player's laid-down groups animate on seat 0 with the session, and the selected
        /// CardValues are cleared. Other players' groups animate on their mapped seat with a null
        /// session.
        /// </summary>
        public void HaBai( TalaGameSession session , long accountId )
        {
            foreach ( var item in session.Players )
            {
                if ( item.Key == accountId )
                {
                    if ( item.Key == _myPlayer.AccountId )
                    {
                        StartCoroutine(PlayerManagers[0].IeHaBai( item.Value.BaiHa , accountId , session )) ;
                        CardValues.Clear() ;
                    }
                    else
                    {
                        var pos = ConvertPosFromServer( item.Value.Position , _myPlayer.Position ) ;
                        StartCoroutine(PlayerManagers[pos].IeHaBai( item.Value.BaiHa , accountId , null )) ;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the KyGui animation on the seat of accountId and clears CardValues when that
        /// account is the local player.
        /// </summary>
        public void KyGui( TalaGameSession session , long accountId )
        {
            Debug.Log( "Ky gui" ) ;
            foreach (var t in PlayerManagers)
            {
                if ( t.AccountId == accountId )
                {
                    StartCoroutine(t.KyGui( session , accountId )) ;
                }
                if ( accountId == _myPlayer.AccountId )
                {
                    CardValues.Clear() ;
                }
            }
        }

        /// <summary>
        /// Marks only the seat whose AccountId matches. Every other seat gets false, so the marker
        /// moves without leftovers.
        /// </summary>
        public void ChangeHaDau( long accountId )
        {
            foreach ( var item in PlayerManagers )
            {
                item.ShowHaDau( item.AccountId == accountId ) ;
            }
        }

        public void TaiLuot( long accountId )
        {
            foreach ( var item in PlayerManagers )
            {
                if ( item.AccountId == accountId )
                {
                    item.ShowTaiLuot() ;
                }
            }
        }

        /// <summary>
        /// Sends each player's discard list to their seat, using the same local-player versus
        /// mapped-seat split as the other mapping methods.
        /// </summary>
        public void MappingBaiRac( Dictionary< long , TalaPlayerModel > playerModels )
        {
            foreach ( var item in playerModels )
            {
                if ( item.Key == _myPlayer.AccountId )
                {
                    PlayerManagers[0].MappingBaiRac( item.Value.BaiRac ) ;
                }
                else
                {
                    var pos = ConvertPosFromServer( item.Value.Position , _myPlayer.Position ) ;
                    PlayerManagers[pos].MappingBaiRac( item.Value.BaiRac ) ;
                }
            }
        }

        /// <summary>
        /// Shows the countdown and rebuilds the local player's buttons from allowActions, hiding
        /// them all for other players' turns. START_GAME clears any leftover result at once. List
        /// order matters: a DANH_BAI after HA_BAI sees playCount true, so IsHaBai stays set and
        /// BtnFight is hidden. Buttons appear after a 1 second delay.
        /// </summary>
        public void StartActionTimer( long accountId , int time , List< int > allowActions )
        {
            var playCount = false ;
            ShowTimer( accountId , time ) ;
            foreach ( var allowAction in allowActions )
            {
                var t = (TalaActionName) allowAction ;
                if ( t == TalaActionName.START_GAME )
                {
                    StartCoroutine(HideResult( 0 )) ;
                    FlashMessage.Hide() ;
                    NotifyMessage.ShowMessage( "CHỜ VÁN MỚI" , 3 , 0 ) ;
                    break ;
                }
            }

            if ( _myPlayer.AccountId == accountId )
            {
                DisableButton() ;
                if ( BtnSort.IsInteractable() == false)
                    Utils.Enable( BtnSort ) ;
                foreach ( var t in allowActions )
                {
                    switch ( ( TalaActionName ) t )
                    {
                        case TalaActionName.BOC_BAI:
                            StartCoroutine(ShowButton( BtnTakeCard , 1f , true )) ;
                            StartCoroutine(ShowButton( BtnLoc , 1f , true )) ;
                            break ;
                        case TalaActionName.START_GAME:
                            Utils.Disable( BtnSort ) ;
                            break ;
                        case TalaActionName.DANH_BAI:
                            IsHaBai = playCount ;
                            StartCoroutine(ShowButton( BtnFight , 1f , !playCount )) ;
                            break ;
                        case TalaActionName.AN_BAI:
                            StartCoroutine(ShowButton(BtnEatCard, 1f, true)) ;
                            break ;
                        case TalaActionName.HA_BAI:
                            IsHaBai = true ;
                            CardValues.Clear() ;
                            PlayerManagers[0].StatusCard() ;

                            StartCoroutine(ShowButton(BtnEnd, 1f, true)) ;
                            StartCoroutine(ShowButton( BtnAutoEnd , 1f , true )) ;
                            playCount = true ;
                            break ;
                        case TalaActionName.KY_GUI:
                            StartCoroutine(ShowButton( BtnSendCard , 1f , true )) ;
                            break ;
                        case TalaActionName.U_THUONG:
                            BtnUltimateWin.gameObject.SetActive( true ) ;
                            break ;
                        case TalaActionName.U_KHAN:
                            BtnUltimateWin.gameObject.SetActive( true ) ;
                            break ;
                        default:
                            Utils.Disable( BtnSort ) ;
                            break ;
                    }
                }
            }
            else
            {
                DisableButton() ;
            }
            
            // For turns longer than 6 seconds whose actions do not include 1000, the invite
            // animation is restarted. Any pending one is stopped so only one is queued.
            if (!allowActions.Exists(x=> x == 1000) && time > 6)
            {
                if (_coInvite != null)
                {
                    StopCoroutine(_coInvite) ;
                }
                _coInvite = StartCoroutine(ShowAniInvite(time)) ;
            }
        }  
        /// <summary>
        /// Handle of the pending invite animation, kept so a new turn can stop the previous one.
        /// </summary>
        private Coroutine _coInvite ;
        private IEnumerator ShowAniInvite( int time )
        {
            // Waits half the turn time. For example, a 20 second turn fires OnInvite after 10
            // seconds.
            yield return new WaitForSeconds( time/2f ) ;
            BSingleton< CardGameBackgroundManager >.Instance.OnInvite() ;
        }

        /// <summary>
        /// Shows end-of-game results, with all controls hidden. Losing seats that did not win by
        /// U_THUONG get SortResult from their list index, and the last entry is set to 3. For
        /// example, with 3 results the loser at index 2 gets 3. isEarnX2 follows the last other
        /// player in the list. When true, the local hand is not revealed, while other playing seats
        /// still show theirs.
        /// </summary>
        public void ShowResult( TalaGameSession session )
        {
            IsStartGame = false;
            var isEarnX2 = false ;
            DisableButton() ;
            ObjTakeCard.SetActive( false ) ;
            Utils.Disable( BtnSort ) ;
            Session = session ;
            foreach( var objHide in PoolCardHideObj )
            {
                objHide.SetActive( false) ;
            }
            var temp = session.GameLoop.SessionResult.PhomResultList ;
            foreach ( var result in temp )
            {
                if ( _myPlayer.AccountId != result.AccountId )
                {
                    isEarnX2 = result.ResultFamily == TalaResultFamily.U_DEN || result.ResultFamily == TalaResultFamily.U_THUONG ;
                }
                foreach ( var item in PlayerManagers )
                {
                    if ( item.AccountId == result.AccountId )
                    {
                        if ( result.Money < 0 )
                        {
                            if ( result.ResultFamily != TalaResultFamily.U_THUONG )
                            {
                                item.SortResult = temp.IndexOf( result ) ;
                                if ( item.SortResult == temp.Count - 1 )
                                {
                                    item.SortResult = 3 ;
                                }
                            }
                        }
                        item.ShowResult( result ) ;
                        item.HideTimer() ;
                    }
                }
            }

            var players = session.Players ;
            foreach ( var player in players )
            {
                if ( player.Key == _myPlayer.AccountId )
                {
                    if ( player.Value.HandCards.Count > 0 && player.Value.Status == PlayerStatus.PLAYING && !isEarnX2 )
                    {
                        PlayerManagers[0].ShowCardResult( player.Value.HandCards ) ;
                    }
                }
                else
                {
                    foreach ( var item in PlayerManagers )
                    {
                        if ( item.AccountId == player.Key && player.Value.Status == PlayerStatus.PLAYING )
                        {
                            item.ShowCard( player.Value.HandCards ) ;
                        }
                    }
                }
            }
           // Results stay on screen for 5 seconds before HideResult clears them.
           StartCoroutine( HideResult( 5f ) ) ;
        }

        public void UpdateAccount( AccountModel accountModel , int amount )
        {
            foreach ( var item in PlayerManagers )
            {
                if ( item.AccountId == accountModel.AccountID )
                {
                    item.UpdateCoin( amount ) ;
                    break ;
                }
            }
        }
        
        /// <summary>
        /// Messages containing the "__&lt;emoticon&gt;" marker are shown as an emotion with every
        /// marker removed. Other messages show as a chat bubble on the sender's seat for 3 seconds.
        /// </summary>
        public void ReceiveMessage( int accountId , string accountName , string message )
        {
            foreach ( var player in PlayerManagers )
            {
                if ( player.AccountId == accountId )
                {
                    if ( message.Contains( "__<emoticon>" ) )
                    {
                        player.ShowEmotion( message.Replace( "__<emoticon>" , string.Empty ) , 3 ) ;
                    }
                    else
                    {
                        player.ShowMessage( message , 3 ) ;
                    }
                    break ;
                }
            }
        }

        public void PlayerMessage( string message )
        {
            FlashMessage.ShowMessage( message , 3 ) ;
        }

        public void Error( string message , int remain , int timeout )
        {
            Debug.Log( "Error" ) ;
        }
        /// <summary>
        /// Turns a server seat into a seat index relative to the local player, wrapping around 4
        /// seats. For example, with myPos 2, pos 3 gives 1 and pos 0 gives 4 + 0 − 2 = 2. In solo
        /// mode every opponent goes to seat 2.
        /// </summary>
        private int ConvertPosFromServer( int pos , int myPos )
        {
            if ( BDontDestroySingleton< GameManager >.Instance.CurGame == GameManager.EGame.TalaSolo )
            {
                return 2 ;
            }
            if ( pos > myPos )
            {
                return pos - myPos ;
            }
            if ( pos < myPos )
            {
                return 4 + pos - myPos ;
            }
            return pos ;
        }

        /// <summary>
        /// Only Gui_Den has a label. Every other rule returns null, which MappingRoomInfo treats as
        /// no rule suffix.
        /// </summary>
        private string ConvertGameRule( GameRule gameRule )
        {
            switch ( gameRule )
            {
                case GameRule.Gui_Den:
                    return "Tái Gửi Ù Đền" ;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the first inactive pooled card. If none is free, a new one is cloned from
        /// CardTemp, added to the pool and left inactive, so callers must activate it themselves.
        /// </summary>
        public GameObject GetCardHide()
        {
            for ( var i = 0 ; i < PoolCardHideObj.Count ; i++ )
            {
                if ( !PoolCardHideObj[ i ].activeInHierarchy )
                {
                    return PoolCardHideObj[ i ] ;
                }
            }
            var obj = Instantiate( CardTemp ) ;
            obj.SetActive( false ) ;
            PoolCardHideObj.Add( obj ) ;
            return obj ;
        }

        /// <summary>
        /// Seat 0 runs the full hand animation and waits for it. Seats 1 to 3 each get 10 face-down
        /// cards sent every 0.05 seconds to a fixed spot for that seat. The moves are not awaited,
        /// so the card count appears while cards are still flying.
        /// </summary>
        public IEnumerator IeChiaBai( int pos )
        {
            switch ( pos )
            {
                case 0:
                    yield return StartCoroutine(IeMoveMyCard()) ;
                    break ;
                case 1:
                    for ( var i = 0 ; i < 10 ; i++ )
                    {
                        StartCoroutine(IeMoveNHide( new Vector3( 430 , -50 , 0 ) )) ;
                        yield return new WaitForSeconds( 0.05f ) ;
                    }
                    PlayerManagers[1].MappingCardCount() ;
                    break ;
                case 2:
                    for ( var i = 0 ; i < 10 ; i++ )
                    {
                        StartCoroutine(IeMoveNHide( new Vector3( 214f , 170f , 0 ) )) ;
                        yield return new WaitForSeconds( 0.05f ) ;
                    }
                    PlayerManagers[2].MappingCardCount() ;
                    break ;
                case 3:
                    for ( var i = 0 ; i < 10 ; i++ )
                    {
                        StartCoroutine(IeMoveNHide( new Vector3( -426 , 33 , 0 ) )) ;
                        yield return new WaitForSeconds( 0.05f ) ;
                    }
                    PlayerManagers[3].MappingCardCount() ;
                    break ;
            }
            yield return 0 ;
        }

        /// <summary>
        /// Other seats are dealt in parallel by coroutines that are not awaited. The local hand is
        /// dealt last and awaited, so SortingCard only runs once the local cards are in place.
        /// OnIdle follows the local deal.
        /// </summary>
        public IEnumerator ChiaBai( Dictionary< long , TalaPlayerModel > players )
        {
            BSingleton<CardGameBackgroundManager>.Instance.OnInvite() ;
            yield return new WaitForSeconds( 0.2f ) ;
            foreach ( var player in players )
            {
                if ( player.Key != _myPlayer.AccountId )
                {
                    var index = ConvertPosFromServer( player.Value.Position , _myPlayer.Position ) ;
                    StartCoroutine( IeChiaBai( index ) ) ;
                }
            }

            foreach ( var player in players )
            {
                if ( player.Key != _myPlayer.AccountId )
                    continue ;
                yield return StartCoroutine( IeChiaBai( 0 ) ) ;
                SortingCard( player.Value.HandCards ) ;
            }
            BSingleton<CardGameBackgroundManager>.Instance.OnIdle() ;
        }

        /// <summary>
        /// Stacks one face-down card per card in the local hand at the deck spot, then spreads them
        /// into a row. Card i goes to x = −234 + 67i, so with 10 cards x runs from −234 to 369.
        /// After the moves, seat 0 shows the hidden hand and the pooled objects are deactivated.
        /// </summary>
        public IEnumerator IeMoveMyCard()
        {
            var objList = new List< GameObject >() ;
            var count = Session.Players[ _myPlayer.AccountId ].HandCards.Count ;
            for ( var i = 0 ; i < count ; i++ )
            {
                var obj = GetCardHide() ;
                var rectTemp = obj.transform ;
                obj.GetComponent< Image >().sprite = CardHide ;
                rectTemp.SetParent( PanelPlayers.transform ) ;
                rectTemp.localPosition = new Vector3( 6 , 35 , 0 ) ;
                rectTemp.localScale = new Vector3( 0.6f , 0.6f , 1f ) ;
                obj.SetActive( true ) ;
                objList.Add( obj ) ;
            }
            yield return new WaitForSeconds(  0.5f  ) ;
            for ( var i = 0 ; i < count ; i++ )
            {
                objList[i].transform.DOLocalMove(new Vector3(-234 + 67 * i, -199, 0), 0.2f);
                objList[i].transform.DOScale( new Vector3( 0.9f , 0.9f , 1f ) , 0.2f ) ;
                yield return new WaitForSeconds(  0.03f );
            }

            yield return new WaitForSeconds(0.4f );
            
            PlayerManagers[0].ShowMyCardHide( count ) ;
            foreach ( var t in objList )
            {
                t.SetActive( false ) ;
            }
        }

        /// <summary>
        /// Moves one pooled card from the deck spot to the target over 0.5 seconds, then
        /// deactivates it so GetCardHide can reuse it.
        /// </summary>
        public IEnumerator IeMoveNHide( Vector3 pos )
        {
            var tempObj = GetCardHide() ;
            {
                var rectTemp = tempObj.transform ;
                tempObj.GetComponent< Image >().sprite = CardHide ;
                rectTemp.SetParent( PanelPlayers.transform ) ;
                rectTemp.localPosition = new Vector3( 6 , 35 , 0 ) ;
                rectTemp.localScale = new Vector3( 0.6f , 0.6f , 0.6f ) ;
                tempObj.SetActive( true);
                yield return rectTemp.DOLocalMove(pos, 0.5f).WaitForCompletion();
            }
            tempObj.SetActive( false ) ;
        }

        /// <summary>
        /// Builds 52 sprites from TempCardSprites, which must hold at least 52 in blocks of 13.
        /// Each block's last sprite goes first, then its first 12. For example, block 0 yields
        /// index 12, then 0 to 11.
        /// </summary>
        private List< Sprite > ConvertCardSprites()
        {
            var cards = new List< Sprite >() ;
            for ( var i = 0 ; i < 4 ; i++ )
            {
                cards.Add( TempCardSprites[ ( i + 1 ) * 13 - 1 ] ) ;
                for ( var j = 0 ; j < 12 ; j++ )
                {
                    cards.Add( TempCardSprites[ i * 13 + j ] ) ;
                }
            }
            return cards ;
        }

        /// <summary>
        /// The local player's balance for the room's money type, set in MappingPlayer.
        /// </summary>
        private long _currentBalance ;

        /// <summary>
        /// Changes the button's visibility after the delay. Passing false hides it, which
        /// StartActionTimer uses for BtnFight.
        /// </summary>
        public IEnumerator ShowButton( Button btn , float time , bool isShow = true )
        {
            yield return new WaitForSeconds( time ) ;
            btn.gameObject.SetActive( isShow ) ;
        }
    }
}

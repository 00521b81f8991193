/*
 * Drives a card-game room-selection screen. Init shows the first child panel and picks the
 * Normelor or coin room list from GameManager.GameConfig by game index. It binds each ButtonRoom
 * to a configured bet and lock state, then requests a leaderboard that MappingLeaderBoard fills
 * in. The tab buttons re-run Init with the other money type, while the leaderboard button flips
 * currency on its own through _isLeaderBoardVip. PlayNow handles a chosen room: it records the min
 * bet on GameManager, and for Poker and XiTo it checks the balance against multiples of the bet
 * before opening BuyChipManager, joining directly, or showing a message.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Assets.Scripts.Manager.CommonCardGame
{
    public class ChooseRoomManager : BSingleton<ChooseRoomManager>
    {
        public GameObject PanelRoomVip;
        public GameObject PanelRoomNormal;
        public List<ButtonRoom> ListRoomVip;
        public List<ButtonRoom> ListRoomNormal;
        public Text TxtGameName;
        public Button BtnRoomVip;
        public Button BtnRoomNormal;
        public Image ImgActiveVip;
        public Image ImgActiveNormal;
        public GameObject PanelLeaderBoard;
        public List<LeaderBoardItem> LeaderBoardItems;
        public Button BtnLeaderBoard;
        public Button BtnShowFullLeaderBoard;
        public Text TxtLeaderBoardType;
        public Image ImgLeaderBoardArrow;
        public ChatContend ChatContend;

        /// <summary>
        /// True while the leaderboard panel is slid out. Only ShowFullLeaderBoard changes it.
        /// </summary>
        private bool _isShowFull;
        /// <summary>
        /// True when the leaderboard currently shows Normelor. Init sets it from the money type and
        /// GetLeaderBoard flips it, so each click requests the other currency.
        /// </summary>
        private bool _isLeaderBoardVip;
        /// <summary>
        /// Game last passed to Init. GetLeaderBoard reads it, so a leaderboard click before Init
        /// would query the enum's default value.
        /// </summary>
        private GameManager.EGame _gameId;

        /// <summary>
        /// Record which poker hub variant PlayNow last set up. PlayNow's poker path sets one and
        /// clears the other, so moving between normal and 10K tables triggers PokerHub.Init again.
        /// </summary>
        private bool _isPokerHubNormalInit;
        private bool _isPokerHub10KInit;

        private void Start()
        {
            // Puts GameManager in the not-in-room state as soon as this screen starts.
            BDontDestroySingleton<GameManager>.Instance.UserState = GameManager.EUserState.NotChooseRoom;
            BtnShowFullLeaderBoard.onClick.AddListener(ShowFullLeaderBoard);
            BtnLeaderBoard.onClick.AddListener(GetLeaderBoard);
        }

        private void ShowFullLeaderBoard()
        {
            // Slides the panel to local x 633 to collapse it or to 356 to expand it, over 0.2
            // seconds. A negative x scale mirrors the arrow so it points the other way.
            if (_isShowFull)
            {
                _isShowFull = false;
                PanelLeaderBoard.transform.DOLocalMoveX(633f, 0.2f);
                ImgLeaderBoardArrow.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                _isShowFull = true;
                PanelLeaderBoard.transform.DOLocalMoveX(356f, 0.2f);
                ImgLeaderBoardArrow.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }

        private void GetLeaderBoard()
        {
            // Flips the flag before requesting, so the request uses the currency being switched
            // to. Coin is labelled "Xu" and Normelor is labelled "Normelor".
            if (_isLeaderBoardVip)
            {
                _isLeaderBoardVip = false;
                BDontDestroySingleton<GameManager>.Instance.Connector.GetLeaderBoard(_gameId,
                    GameManager.EMoneyType.Coin, MappingLeaderBoard);
                TxtLeaderBoardType.text = "Xu";
            }
            else
            {
                _isLeaderBoardVip = true;
                BDontDestroySingleton<GameManager>.Instance.Connector.GetLeaderBoard(_gameId,
                    GameManager.EMoneyType.Normelor, MappingLeaderBoard);
                TxtLeaderBoardType.text = "Normelor";
            }
        }

        public void Hide()
        {
            // Only the first child is toggled, so this component's own GameObject and listeners
            // stay active.
            transform.GetChild(0).gameObject.SetActive(false);
        }

        public void Show()
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        public void Init(GameManager.EGame gameId, GameManager.EMoneyType moneyType)
        {
            // Shows the panel the same way Show does, so Init can be called directly from a hidden
            // state.
            transform.GetChild(0).gameObject.SetActive(true);
            _gameId = gameId;
            TxtGameName.text = ConvertGameName(gameId);

            // Hides every row before the request, because MappingLeaderBoard re-enables only the
            // rows it fills. A shorter result then leaves the trailing rows hidden.
            foreach (var item in LeaderBoardItems)
            {
                item.gameObject.SetActive(false);
            }
            BDontDestroySingleton<GameManager>.Instance.Connector.GetLeaderBoard(gameId,
                moneyType, MappingLeaderBoard);

            List<Assets.Scripts.Config.RoomConfig> roomConfig;
            List<ButtonRoom> buttonRoom;
            // Normelor selects the VIP panel, tab highlight and room list; any other money type
            // takes the coin/normal branch. The config lists are indexed by the game's enum value,
            // so they need an entry at that index.
            if (moneyType == GameManager.EMoneyType.Normelor)
            {
                TxtLeaderBoardType.text = "Normelor";
                _isLeaderBoardVip = true;
                PanelRoomVip.SetActive(true);
                PanelRoomNormal.SetActive(false);
                ImgActiveVip.gameObject.SetActive(true);
                ImgActiveNormal.gameObject.SetActive(false);
                roomConfig = GameManager.GameConfig.ListRoomVip[(int)gameId];
                buttonRoom = ListRoomVip;
            }
            else
            {
                TxtLeaderBoardType.text = "Xu";
                _isLeaderBoardVip = false;
                PanelRoomVip.SetActive(false);
                PanelRoomNormal.SetActive(true);
                ImgActiveVip.gameObject.SetActive(false);
                ImgActiveNormal.gameObject.SetActive(true);
                roomConfig = GameManager.GameConfig.ListRoomNormal[(int)gameId];
                buttonRoom = ListRoomNormal;
            }
            // Binds only as many buttons as both lists cover. For example, 6 buttons and 4 configs
            // bind buttons 0 to 3 and leave buttons 4 and 5 untouched.
            for (var i = 0; i < Mathf.Min(buttonRoom.Count, roomConfig.Count); i++)
            {
                buttonRoom[i].SetEventChooseRoom(roomConfig[i].Value, (byte)moneyType, roomConfig[i].IsLock);
            }

            // These handlers capture this gameId, so switching between the coin and Normelor tabs
            // reloads the same game. Init runs again on every click and registers the listeners
            // again.
            Utils.ClickListener(BtnRoomNormal, delegate
            {
                Init(gameId, GameManager.EMoneyType.Coin);
            });
            Utils.ClickListener(BtnRoomVip, delegate
            {
                Init(gameId, GameManager.EMoneyType.Normelor);
            });
        }

        /// <summary>
        /// Treats roomType 1 as a Normelor table and 0 as a coin table when choosing which balance
        /// to check.
        /// </summary>
        public void PlayNow(int betValue, byte roomType)
        {
            // Stored before any balance check, so it is set even when the XiTo branch refuses
            // entry.
            BDontDestroySingleton<GameManager>.Instance.CurCardGameMinBet = new Model.CardGameJackpot.CardGameMinBet(betValue, roomType);

            var account = BDontDestroySingleton<GameManager>.Instance.AccountInfo;

            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.Poker)
            {
                // Normelor tables with bets of 100, 1000 or 10000 use the normal poker hub. Every other
                // bet or currency uses the 10K hub.
                if ((roomType == 1 && betValue == 100) || (roomType == 1 && betValue == 1000) ||
                                                (roomType == 1 && betValue == 10000))
                {
                    // Re-initialises the hub when the previous poker join used the other variant
                    // or when the hub reports it is not initialised.
                    if (!_isPokerHubNormalInit || !BDontDestroySingleton<GameManager>.Instance.PokerHub.IsInit)
                    {
                        BDontDestroySingleton<GameManager>.Instance.PokerHub.Init(Manager.Poker.EPokerType.PokerNormal);
                    }

                    _isPokerHub10KInit = false;
                    _isPokerHubNormalInit = true;
                }
                else
                {
                    if (!_isPokerHub10KInit || !BDontDestroySingleton<GameManager>.Instance.PokerHub.IsInit)
                    {
                        BDontDestroySingleton<GameManager>.Instance.PokerHub.Init(Manager.Poker.EPokerType.Poker10K);
                    }
                    _isPokerHub10KInit = true;
                    _isPokerHubNormalInit = false;
                }

                // The poker buy-in range runs from 20× to 200× the bet, capped by the balance.
                // With a bet of 100, a balance of 30000 gives a range of 2000–20000 and a balance
                // of 5000 gives 2000–5000. A balance of exactly 2000 fails both strict checks and
                // joins directly with the whole balance.
                if (roomType == 1)
                {
                    if (account.NormelorBalance > 200 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 20 * betValue, 200 * betValue
                            , account.NormelorBalance);
                    }
                    else if (account.NormelorBalance > 20 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 20 * betValue, account.NormelorBalance
                                 , account.NormelorBalance);
                    }
                    else
                    {
                        BDontDestroySingleton<GameManager>.Instance.CurGameHub.PlayNow(betValue, roomType,
                      account.NormelorBalance);
                    }
                }
                else if (roomType == 0)
                {
                    // Applies the same 20×/200× buy-in rule as the Normelor branch, using the coin
                    // balance.
                    if (account.CoinBalance > 200 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 20 * betValue, 200 * betValue, account.CoinBalance);
                    }
                    else if (account.CoinBalance > 20 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 20 * betValue, account.CoinBalance,
                         account.CoinBalance);
                    }
                    else
                    {
                        BDontDestroySingleton<GameManager>.Instance.CurGameHub.PlayNow(betValue, roomType,
                   account.CoinBalance);
                    }
                }
            }
            else if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.XiTo)
            {
                // XiTo requires strictly more than 10× the bet and offers a buy-in from 10× the
                // bet up to the full balance. It also passes an extra argument of 4. With a bet of
                // 500, a balance of 5000 is refused and 5001 is accepted.
                if (roomType == 1)
                {
                    if (account.NormelorBalance > 10 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 10 * betValue, account.NormelorBalance
                    , account.NormelorBalance, 4);
                    }
                    else
                    {
                        // The message includes the required amount, computed as 10 × betValue, and
                        // shows for 3 seconds.
                        BDontDestroySingleton<GameManager>.Instance.ShowMessage("Bạn không thể vào bàn. Bạn cần tối thiểu " + 10 * betValue + " NORMELOR để vào bàn.", 3f);
                    }
                }
                else if (roomType == 0)
                {
                    if (account.CoinBalance > 10 * betValue)
                    {
                        BSingleton<BuyChipManager>.Instance.Init(betValue, roomType, 10 * betValue, account.CoinBalance
                         , account.CoinBalance, 4);
                    }
                    else
                    {
                        BDontDestroySingleton<GameManager>.Instance.ShowMessage("Bạn không thể vào bàn. Bạn cần tối thiểu " + 10 * betValue + " XU để vào bàn.", 3f);
                    }
                }
            }
            else
            {
                // All other games join through the current hub with no balance check and no chip
                // dialog.
                BDontDestroySingleton<GameManager>.Instance.CurGameHub.PlayNow(betValue, roomType);
            }
        }

        /// <summary>
        /// Callback passed to Connector.GetLeaderBoard. It fills rows in order up to the smaller of
        /// the row count and the result count, and enables each filled row. Any exception is logged
        /// instead of being thrown back to the caller of the callback.
        /// </summary>
        private void MappingLeaderBoard(List<AccountGameProfile> data)
        {
            try
            {
                for (int i = 0; i < Math.Min(LeaderBoardItems.Count, data.Count); i++)
                {
                    // Rank text is one-based ("1", "2", …). The last argument is true when
                    // VerifyTypeID is 4 or higher.
                    LeaderBoardItems[i].SetValue((i + 1) + string.Empty, data[i].Nickname,
                        data[i].TotalMoneyWins, data[i].Avatar, data[i].VerifyTypeID >= 4);
                    LeaderBoardItems[i].gameObject.SetActive(true);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Maps a game to its display title across two switch statements. A game matched by neither
        /// returns an empty string, which leaves the title blank.
        /// </summary>
        private string ConvertGameName(GameManager.EGame gameId)
        {
            switch (gameId)
            {
                case GameManager.EGame.BaCay:
                    return "3 CÂY";
                case GameManager.EGame.BaiCao:
                    return "BÀI CÀO";
                case GameManager.EGame.TLMN:
                    return "TLMN - Đếm lá";
                case GameManager.EGame.XiTo:
                    return "Xì Tố";
                case GameManager.EGame.MauBinh:
                    return "Mậu Binh";
                case GameManager.EGame.SamLocSolo:
                    return "Sâm Lốc - Solo";
                case GameManager.EGame.TLMNSolo:
                    return "TLMN - Solo";
                case GameManager.EGame.Tala:
                    return "Tá Lả";
                case GameManager.EGame.TalaSolo:
                    return "Tá Lả Solo";
            }

            switch (gameId)
            {
                case GameManager.EGame.Poker:
                    return "POKER";
                case GameManager.EGame.SamLoc:
                    return "Sâm Lốc";
                case GameManager.EGame.XocXoc:
                    return "Xóc Xóc";
                case GameManager.EGame.Lieng:
                    return "Liêng";
                default:
                    return string.Empty;
            }
        }
    }
}

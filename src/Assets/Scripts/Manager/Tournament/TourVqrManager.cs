/*
 * Runs the tournament slot screen. Start takes the loading view, takes the hub from GameManager
 * and initialises it once, then copies the room id, player, room and mode from the hub before
 * joining the game. JoinGame wires the spin, bonus and free-spin views and resumes any free spins
 * or bonus round that were pending. Each rank update rebuilds the five top-place prizes from the
 * player count, the room fee and the configured rates. It then fills up to ten rank rows: the top
 * five with prizes, and five more without prizes that are chosen around the current player once
 * there are more than ten players.
 */
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Config;
using Assets.Scripts.Manager.Tournament.VqrTour.View;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.HangvangTour;
using Assets.Scripts.Server;
using DG.Tweening;
using Newtonsoft.Json;
using Normelor.Slot.Olympia;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class TourVqrManager : SlotManager<TourVqrManager>
    {
        public AccountModel AccountInfo;

        public JoinGameModel GamePlayer;

        public long RiknumberTrial = 10000000;

        public RoomModel RoomInfo;

        public BonusGameData BonusData;

        public DomainConfig DomainInfo;
        public TourVqrHub Hub;

        public VqrTourViewManager Views;


        public ETourMode CurMode;

        /// <summary>
        /// Copied from the hub in SetConfigAndInitMenu. ConvertRoomFee turns it into the entry fee
        /// used for the prize pool.
        /// </summary>
        public int RoomID;

        public Text TxtCountDown;

        public Text TxtSession;
        public Text TxtNumberPlayer;

        /// <summary>
        /// Rows 0–4 always show the top five. Rows from 5 onward show the second block, so when ten
        /// players are shown the list needs at least ten rows.
        /// </summary>
        public List<RankEntry> RankEntries;

        /// <summary>
        /// Rebuilt on every UpdateRank call with five entries, one prize for each of places 1–5.
        /// </summary>
        public List<long> ListPrize;

        /// <summary>
        /// Five amounts for places 1–5, filled in Start; the last two are zero.
        /// </summary>
        public List<long> ListDefaultPrize;

        private IShowMessage CurShowMessage;

        private void Start()
        {

            Loading = Views.container.Loading;
            Init();
            // A cast to a different hub type throws InvalidCastException. A null hub makes the
            // IsInit check below throw.
            Hub = (TourVqrHub) BDontDestroySingleton<GameManager>.Instance.CurSlotHub;
            // The IsInit guard ensures the hub is initialised only once, even when the screen is
            // started again.
            if (!Hub.IsInit)
            {
                Hub.Init();
            }

            ListDefaultPrize = new List<long>()
            {
                60000,
                20000,
                10000,
                0,
                0
            };
            // This must run after Hub is assigned, because it reads all of its data from the hub.
            SetConfigAndInitMenu();
        }

        private void SetConfigAndInitMenu()
        {
            RoomID = Hub.Roomid;
            GamePlayer = Hub.GameInfo;
            RoomInfo = Hub.RoomInfo;
            CurMode = Hub.CurMode;

            // RoomInfo and its SessionData must be non-null here, or this line throws.
            TxtSession.text = "#" + RoomInfo.SessionData.SessionId;
            DomainInfo = GameManager.GameConfig.DomainConfig;
            Views.ShowStartPlay();

            // JoinGame returns at once if GamePlayer is null, so GamePlayer must be copied from
            // the hub first.
            JoinGame();

            Debug.Log("Room:" + JsonConvert.SerializeObject(RoomInfo));
            Debug.Log("GamePlayer:" + JsonConvert.SerializeObject(GamePlayer));
        }

        /// <summary>
        /// Room ids 1, 2 and 3 map to 100, 1000 and 10000; any other id gives 0.
        /// </summary>
        public int ConvertBetValue(int roomId)
        {
            switch (roomId)
            {
                case 1:
                    return 100;
                case 2:
                    return 1000;
                case 3:
                    return 10000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Room ids 1, 2 and 3 map to 1, 5 and 10; any other id gives 0.
        /// </summary>
        private int ConvertListDefaultPrize()
        {
            switch (RoomID)
            {
                case 1:
                    return 1;
                case 2:
                    return 5;
                case 3:
                    return 10;
                default:
                    return 0;
            }
        }

        public void UpdateCountDown(long time)
        {
            TxtCountDown.text = Utils.SecondToDateTime(time);
        }
        /// <summary>
        /// myTurns collects every entry of the logged-in account, one entry per attempt. Up to five
        /// players fill rows 0..count-1 with prizes. Six to ten players fill rows 0–4 with prizes
        /// and rows 5..count-1 without prizes. Above ten players, the second block is chosen from
        /// the player's latest Position.
        /// </summary>
        public void UpdateRank(List<DataUser> data)
        {
            var myTurns = new List<DataUser>();
            UpdateListPrize(data);
            TxtNumberPlayer.text = data.Count.ToString();
            foreach (var dataUser in data)
            {
                if (dataUser.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
                {
                    myTurns.Add(dataUser);
                }
            }

            if (data.Count <= 10)
            {
                if (data.Count <= 5)
                {
                    MapDataRank(0, data.Count, data, myTurns);
                }
                else
                {
                    MapDataRank(0, 5, data, myTurns);
                    MapDataRank(5, data.Count, data, myTurns, false);
                }
            }

            else
            {
                // This stays 0 when the player has no entry, which falls into the myRank <= 10
                // branch and shows data indices 5–9.
                var myRank = 0;
                foreach (var dataUser in data)
                {
                    // Only the entry whose Retry equals the entry count minus one counts. For
                    // example, with three entries that is the one with Retry 2.
                    if (dataUser.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID &&
                        dataUser.Retry == myTurns.Count - 1)
                    {
                        myRank = dataUser.Position;
                    }
                }
                MapDataRank(0, 5, data, myTurns);
                if (myRank <= 10)
                {
                    MapDataRank(5, 10, data, myTurns, false);
                }

                else if (myRank >= data.Count - 2)
                {
                    MapDataRank(data.Count - 5, data.Count, data, myTurns, false);
                }
                else
                {
                    // For example, with 30 players and myRank 15, this shows data indices 12..16.
                    // If Position counts from 1, that is ranks 13–17 with the player in the
                    // middle.
                    MapDataRank(myRank - 3, myRank + 2, data, myTurns, false);

                }
            }
        }

        /// <summary>
        /// When start is 5 or less, data index i goes to row i. Otherwise rows are filled from 5
        /// onward; for example, (12, 17) fills rows 5–9. An entry is highlighted when it is the
        /// logged-in account's latest attempt. Rows filled with isPrize false get a prize of 0.
        /// </summary>
        private void MapDataRank(int start, int end, List<DataUser> data, List<DataUser> myTurns, bool isPrize = true)
        {
            if (start <= 5)
            {
                if (isPrize)
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == myTurns.Count - 1)
                        {
                            RankEntries[i].MapData(data[i], true, ListPrize[i]);
                        }
                        else
                        {
                            RankEntries[i].MapData(data[i], false, ListPrize[i]);
                        }
                    }
                }
                else
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == myTurns.Count - 1)
                        {
                            RankEntries[i].MapData(data[i], true, 0);
                        }
                        else
                        {
                            RankEntries[i].MapData(data[i], false, 0);
                        }
                    }
                }
            }
            else
            {
                var index = 5;
                if (isPrize)
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == myTurns.Count - 1)
                        {
                            RankEntries[index].MapData(data[i], true, ListPrize[i]);
                        }
                        else
                        {
                            RankEntries[index].MapData(data[i], false, ListPrize[i]);
                        }

                        index++;
                    }
                }
                else
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == myTurns.Count - 1)
                        {
                            RankEntries[index].MapData(data[i], true, 0);
                        }
                        else
                        {
                            RankEntries[index].MapData(data[i], false, 0);
                        }

                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Room ids 1, 2 and 3 map to fees of 10000, 50000 and 100000; any other id gives 0, which
        /// makes every prize 0.
        /// </summary>
        private long ConvertRoomFee(int room)
        {
            switch (room)
            {
                case 1:
                    return 10000;
                case 2:
                    return 50000;
                case 3:
                    return 100000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The pool is the player count times the room fee. For example, 8 players in room 2 give
        /// 400000 and key 4. Each place then gets 400000 times its rate. The product is computed as
        /// a float and truncated toward zero by the cast to long. With zero or one player, all five
        /// prizes are 0.
        /// </summary>
        public void UpdateListPrize(List<DataUser> data)
        {
            ListPrize = new List<long>();
            var numberPlayer = data.Count;
            var totalMoney = numberPlayer * ConvertRoomFee(RoomID);
            // The key is computed even when it is not used, but it is only looked up in the else
            // branch.
            var numKey = ConvertNumPlayerToKey(numberPlayer);
            if (numberPlayer <= 1)
            {
                ListPrize.Add(0);
                ListPrize.Add(0);
                ListPrize.Add(0);
                ListPrize.Add(0);
                ListPrize.Add(0);
            }
            else
            {
                for (var i = 0; i < 5; i++)
                {
                    // The rate is parsed from a config string using the invariant culture. An absent
                    // key or fewer than five rates throws an exception.
                    var prize = totalMoney * float.Parse(GameManager.GameConfig.TournamentConfigs[numKey].RatePrizes[i], CultureInfo.InvariantCulture);
                    ListPrize.Add((long) prize);
                }
            }
        }

        public enum EWinType
        {
            Normal = 1,
            FreeSpin = 2,
            Bonus = 3,
            BigWin = 4,
            X2 = 5,
        }

        /// <summary>
        /// Returns early without a player. Otherwise it wires the sub-game views, shows the total
        /// score and makes normal spin the current sub-game. It then restores any saved spin state
        /// before playing.
        /// </summary>
        public void JoinGame()
        {
            if (GamePlayer == null)
            {
                return;
            }

            SetNormalSpinGame(Views.spinView);
            SetBonusGame(Views.bonusGameView);
            SetFreeSpinGame(Views.freeSpinView);

            Views.container.TxtWin.text = Utils.NumberGroup(GamePlayer.TotalScore);

            CurSubGame = NormalSpinGame;
            if (NormalSpinGame != null)
            {
                CurSubGame = NormalSpinGame;
            }

            Views.IsJoinGame = true;
            // Without SpinData nothing is resumed, and the finish check below is skipped as well.
            if (GamePlayer.SpinData != null)
            {
                foreach (var player in GamePlayer.PlayerStatus)
                {
                    // The remaining free spins are the granted count minus the used count; for
                    // example, 10 granted with 3 used leaves 7. If several statuses are in
                    // FreeSpin, the last one overwrites the earlier ones.
                    if (player.GameStatus == GameStatus.FreeSpin)
                    {
                        Views.IsFreeSpin = true;
                        Views.FreeSpinCount = player.FreeSpin - GamePlayer.SpinData.FreeSpinCount;
                        Views.CountFree = 0;
                        Views.TotalFreeSpinPrize = 0L;
                        Views.CanPlayFreeSpin = true;
                    }
                }
                // This status marks a pending bonus. Spinning is locked so that the bonus round is
                // played first.
                if (GamePlayer.SpinData.GameStatus == 3)
                {
                    Views.CanPlayBonus = true;
                    Views.container.DisablePlayButtons();
                    Views.container.BtnStartSpin.interactable = false;
                    Views.container.BtnAutoSpin.interactable = false;
                }
                // The flag is cleared once the free-spin view has been shown.
                if (Views.CanPlayFreeSpin)
                {
                    Views.freeSpinView.Show();
                    Views.CanPlayFreeSpin = false;
                }

                // A pending bonus opens its view. Otherwise one round of the current sub-game is
                // played.
                if (Views.CanPlayBonus)
                {
                    Views.bonusGameView.Show();
                }
                else
                {
                    PlayCurGameOnce();
                }

                // Status 3, or a zero balance while Status is 1, ends the tournament through the
                // hub.
                if (GamePlayer.Status == 3 || (GamePlayer.Balance == 0 && GamePlayer.Status == 1))
                {
                    Hub.FinnishTour();
                }
            }
        }

        /// <summary>
        /// Maps the player count to a TournamentConfigs key. A count of 2 gives 2, 3–6 gives 3 and
        /// 7–10 gives 4. After that each band of ten adds one, from 11–20 giving 5 up to 191–200
        /// giving 23. For example, 45 players give 8. Any other count (0, 1, or above 200) gives 1.
        /// </summary>
        private long ConvertNumPlayerToKey(long numberPlayer)
        {
            if (numberPlayer == 2)
            {
                return 2;
            }
            if (numberPlayer >= 3 && numberPlayer <= 6)
            {
                return 3;
            }
            if (numberPlayer >= 7 && numberPlayer <= 10)
            {
                return 4;
            }
            if (numberPlayer >= 11 && numberPlayer <= 20)
            {
                return 5;
            }
            if (numberPlayer >= 21 && numberPlayer <= 30)
            {
                return 6;
            }
            if (numberPlayer >= 31 && numberPlayer <= 40)
            {
                return 7;
            }
            if (numberPlayer >= 41 && numberPlayer <= 50)
            {
                return 8;
            }
            if (numberPlayer >= 51 && numberPlayer <= 60)
            {
                return 9;
            }
            if (numberPlayer >= 61 && numberPlayer <= 70)
            {
                return 10;
            }
            if (numberPlayer >= 71 && numberPlayer <= 80)
            {
                return 11;
            }
            if (numberPlayer >= 81 && numberPlayer <= 90)
            {
                return 12;
            }
            if (numberPlayer >= 91 && numberPlayer <= 100)
            {
                return 13;
            }
            if (numberPlayer >= 101 && numberPlayer <= 110)
            {
                return 14;
            }
            if (numberPlayer >= 111 && numberPlayer <= 120)
            {
                return 15;
            }
            if (numberPlayer >= 121 && numberPlayer <= 130)
            {
                return 16;
            }
            if (numberPlayer >= 131 && numberPlayer <= 140)
            {
                return 17;
            }
            if (numberPlayer >= 141 && numberPlayer <= 150)
            {
                return 18;
            }
            if (numberPlayer >= 151 && numberPlayer <= 160)
            {
                return 19;
            }
            if (numberPlayer >= 161 && numberPlayer <= 170)
            {
                return 20;
            }
            if (numberPlayer >= 171 && numberPlayer <= 180)
            {
                return 21;
            }
            if (numberPlayer >= 181 && numberPlayer <= 190)
            {
                return 22;
            }
            if (numberPlayer >= 191 && numberPlayer <= 200)
            {
                return 23;
            }

            return 1;
        }
    }
}

/*
 * Runs a tournament slot room on the client: it takes room and player state from the shared
 * tournament hub, restores the spin, free-spin, X2 and bonus views to where that state left them,
 * and keeps the ranking table and prize amounts current. Start must run first; it sets up the hub
 * and copies its state through SetConfigAndInitMenu, which then calls JoinGame. UpdateRank
 * receives the player list, recomputes the five prize amounts from entry fees and configured
 * rates, then fills up to ten RankEntries rows: the first five with prizes, the rest chosen around
 * the current account's entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Manager.Tournament.StTour.View;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Assets.Scripts.Server;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class TourSamTruyenManager : SlotManager<TourSamTruyenManager>
    {
        public TourStHub Hub;
        public TourStViewManager Views;
        public DomainConfig DomainInfo;
        public AccountModel AccountInfo;
        public StJoinGameSucess GamePlayer;
        public StJoinRoomSucess RoomInfo;
        public StX2GameData X2Data;
        public StBonusData BonusData;

        public Text TxtCountDown;
        public Text TxtSession;
        public Text TxtNumberPlayer;
        public List<RankEntry> RankEntries;

        public ETourMode CurMode;
        public int RoomId;

        public List<long> ListPrize;
        public List<long> ListDefaultPrize;

        /// <summary>
        /// The values 3 and 5 are the same numbers JoinGame compares SpinData.GameStatus with to
        /// resume a bonus or X2 game.
        /// </summary>
        public enum EWinType
        {
            Normal = 1,
            FreeSpin = 2,
            Bonus = 3,
            BigWin = 4,
            X2 = 5
        }


        void Start()
        {
            // Loading is taken from the view container before Init runs.
            Loading = Views.container.Loading;
            Init();
            // The hub is shared through GameManager and must be a TourStHub here, or the cast
            // throws; it is initialised here only if it is not already, and it is reset in
            // OnDestroy.
            Hub = (TourStHub) BDontDestroySingleton<GameManager>.Instance.CurSlotHub;
            if (!Hub.IsInit)
            {
                Hub.Init();
            }
            DomainInfo = GameManager.GameConfig.DomainConfig;
            ListDefaultPrize = new List<long>{60000, 20000, 10000, 0, 0};
            SetConfigAndInitMenu();
        }

        void OnDestroy()
        {
            Hub.Reset();
        }

        void SetConfigAndInitMenu()
        {
            // RoomId must be set before UpdateListPrize runs, since the entry fee comes from it.
            RoomId = Hub.Roomid;
            GamePlayer = Hub.GameInfo;
            RoomInfo = Hub.RoomInfo;
            CurMode = Hub.CurMode;
            TxtSession.text = "#" + RoomInfo.SessionData.SessionId;
            Views.ShowStartPlay();
            // JoinGame runs last, after the session label and start view are set, so it sees the
            // copied GamePlayer and RoomInfo.
            JoinGame();
        }

        public void UpdateCountDown(long time)
        {
            TxtCountDown.text = Utils.SecondToDateTime(time);
        }

        /// <summary>
        /// Rooms 1 to 3 map to entry fees; any other room id gives 0, which makes every prize 0.
        /// </summary>
        private long ConvertRoomFee(int room)
        {
            switch (room)
            {
                case 1: return 10000;
                case 2: return 50000;
                case 3: return 100000;
            }

            return 0;
        }

        /// <summary>
        /// myTurns gathers every entry of the current account, since one account can appear once
        /// per retry; myTurns.Count - 1 is then the Retry value that marks which of those entries
        /// is highlighted and located.
        /// </summary>
        public void UpdateRank(List<DataUser> data)
        {
            var myTurns = new List<DataUser>();
            UpdateListPrize(data);
            TxtNumberPlayer.text = data.Count.ToString();
            foreach (var t in data)
            {
                if (t.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
                {
                    myTurns.Add(t);
                }
            }
            // With ten or fewer entries all of them fit: rows 0 to 4 carry prizes and the rest
            // show none, so 7 entries put indices 0 to 4 in prize rows and 5 to 6 in rows without
            // a prize.
            if (data.Count <= 10)
            {
                if (data.Count <= 5)
                {
                    MapDataRank(0, data.Count,data,myTurns);
                }
                else
                {
                    MapDataRank(0, 5,data,myTurns);
                    MapDataRank(5, data.Count,data,myTurns, false);
                }
            }
            else
            {
                // myTurn stays 0 if no entry of the current account has the matching Retry, which
                // leads to the myTurn <= 10 branch.
                var myTurn = 0;
                foreach (var u in data)
                {
                    if (u.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && u.Retry == (myTurns.Count - 1))
                    {
                        myTurn = u.Position;
                    }
                }
                MapDataRank(0, 5,data,myTurns);
                // Rows 5 to 9 show a five-entry window: indices 5 to 9 when myTurn is at most 10,
                // the last five when myTurn is within two of the end, otherwise myTurn - 3 to
                // myTurn + 1. With 30 entries and myTurn 15, indices 12 to 16 fill rows 5 to 9;
                // with myTurn 29, indices 25 to 29 do.
                if (myTurn <= 10)
                {
                    MapDataRank(5, 10,data,myTurns, false);
                }
                else if (myTurn >= data.Count - 2)
                {
                    MapDataRank(data.Count - 5, data.Count,data,myTurns, false);
                }
                else
                {
                    MapDataRank(myTurn - 3, myTurn + 2,data,myTurns, false);
                }
            }
        }

        private int ConvertListDefaultPrize()
        {
            switch (RoomId)
            {
                case 1: return 1;
                case 2: return 5;
                case 3: return 10;
            }

            return 0;
        }
        /// <summary>
        /// Rows are filled from data[start] up to data[end - 1]. When start is 5 or less, the row
        /// index equals the data index; otherwise rows start at 5 and count up, so a window from
        /// further down the list lands in rows 5 to 9. An entry is highlighted when it belongs to
        /// the current account and its Retry equals myTurns.Count - 1. With isPrize false, a row
        /// gets 0 instead of ListPrize[i], which holds only five entries.
        /// </summary>
        private void MapDataRank(int start, int end, List<DataUser> data, List<DataUser> myTurns, bool isPrize = true)
        {
            if (start <= 5)
            {
                if (isPrize)
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == (myTurns.Count-1))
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
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == (myTurns.Count-1))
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
                var m = 5;
                if (isPrize)
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == (myTurns.Count-1))
                        {
                            RankEntries[m].MapData(data[i], true, ListPrize[i]);    
                        }
                        else
                        {
                            RankEntries[m].MapData(data[i], false, ListPrize[i]);
                        }
                        m++;
                    }
                }
                else
                {
                    for (var i = start; i < end; i++)
                    {
                        if (data[i].AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID && data[i].Retry == (myTurns.Count-1))
                        {
                            RankEntries[m].MapData(data[i], true, 0);    
                        }
                        else
                        {
                            RankEntries[m].MapData(data[i], false, 0);   
                        }
                        m++;
                    }
                }
            }
            
        }

        /// <summary>
        /// The pot is the player count times the room fee, and each of the five prizes is the pot
        /// times a rate read as text from the tournament config chosen by ConvertNumPlayerToKey,
        /// cut to a whole number. For example, room 2 with 8 players gives a pot of 400000 and key
        /// 4, and a rate of 0.5 would give 200000.
        /// </summary>
        public void UpdateListPrize(List<DataUser> data)
        {
            ListPrize = new List<long>();
            var lengt = data.Count;
            var sum = lengt * ConvertRoomFee(RoomId);
            var playerKey = ConvertNumPlayerToKey(lengt);
            // With one player or none, no rates are read and all five prizes are 0.
            if (lengt <= 1)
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
                    // Rates are parsed with the invariant culture, so a dot decimal separator
                    // reads the same on any device locale.
                    var temp =  sum * float.Parse(GameManager.GameConfig.TournamentConfigs[playerKey].RatePrizes[i], System.Globalization.CultureInfo.InvariantCulture);
                    ListPrize.Add((long)temp);
                }    
            }
        }

        /// <summary>
        /// Restores the game screen from the joined state. It does nothing while GamePlayer is
        /// null; otherwise it hands each view to its game handler, starts normal spin and shows
        /// balance and total score, and when spin data exists it resumes the game that was in
        /// progress.
        /// </summary>
        public void JoinGame()
        {
            if (GamePlayer == null)
            {
                return;
            }
            SetNormalSpinGame(Views.spinView);
            SetX2Game(Views.x2GameView);
            SetBonusGame(Views.bonusGameView);
            SetFreeSpinGame(Views.freeSpinView);
            PlayNormalSpin();
            Views.container.TxtNormelorNumber.StartIncreaseTo(RoomInfo.PlayerData.Balance);
            Views.container.TxtWin.text =  Utils.NumberGroup(RoomInfo.PlayerData.TotalScore);

            TourStSpinManager.Instance.IsSpinDone = true;
            if (GamePlayer.SpinData != null)
            {
                // X2 is offered only when an X2 game exists, has a starting bet above 0 and has
                // not been stopped.
                Views.CanPlayX2Game = GamePlayer.SpinData.X2Game != null && GamePlayer.SpinData.X2Game.StartBetValue > 0 && !GamePlayer.SpinData.X2Game.IsStop;

                Views.autoSpinView.Hide();
                foreach (var player in GamePlayer.PlayerStatus)
                {
                    if (player.GameStatus == GameStatus.FreeSpin)
                    {
                        Views.CanPlayFreeSpin = true;
                        Views.FreeSpin = player.FreeSpin;
                        // FreeSpinCount is the player's free spins minus those already counted in
                        // SpinData, for example 10 - 3 = 7.
                        Views.FreeSpinCount = player.FreeSpin - GamePlayer.SpinData.FreeSpinCount;
                        Views.freeSpinView.Show();
                        PlayFreeSpin();
                    }
                    else
                    {
                        Views.freeSpinView.Hide();
                    }   
                }
                // GameStatus 5 resumes the X2 game with its saved data and 3 resumes the bonus
                // game; any other status enables the spin buttons and plays the current game once.
                if (GamePlayer.SpinData.GameStatus == 5)
                {
                    // X2 Game
                    X2Data = GamePlayer.SpinData.X2Game;
                    PlayX2Game();
                    Views.CanPlayX2Game = true;
                    Views.ShowX2Game();
                }
                else if (GamePlayer.SpinData.GameStatus == 3)
                {
                    // BonusGame   
                    PlayBonusGame();
                    Views.CanPlayBonus = true;
                    Views.bonusGameView.Show();
                }
                else
                {
                    Views.container.EnablePlayButtons();
                    Views.container.BtnStartSpin.interactable = true;
                    Views.container.QuickSpinDisable();
                    PlayCurGameOnce();
                }
                // Status 3 ends the tournament: when a prize above 0 can still go into X2, the
                // views are only hidden via HideWhenFinishTour; otherwise the hub is told to
                // finish the tour.
                if (GamePlayer.Status == 3)
                {
                    // end game
                    if (GamePlayer.SpinData.PrizeValue > 0 && Views.CanPlayX2Game)
                    {
                        Views.HideWhenFinishTour();
                    }
                    else
                    {
                        Hub.FinnishTour();    
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps the player count to the key of the tournament config that holds the prize rates: 2
        /// players is key 2, 3 to 6 is key 3, 7 to 10 is key 4, and each band of ten from 11 to 200
        /// raises the key by one, so 191 to 200 is 23. Counts outside these bands, including 0, 1
        /// and anything above 200, give key 1.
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

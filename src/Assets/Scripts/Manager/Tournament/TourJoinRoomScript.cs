/*
 * Fills a tournament join-room card for one room type. MapData branches on mode: a 10-player room
 * shows a fixed player count and a prize with no timer, while a multiplayer room reads live counts
 * from a list of rooms and runs a countdown. The coroutine handle is kept so that each new MapData
 * stops the old countdown before starting another, leaving a single writer on the time label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{

    public class TourJoinRoomScript : MonoBehaviour
    {
        public GameObject ObjFreeTicket;
        public GameObject ObjTimer;
        public Image ImgRoomType;
        public ETourType RoomType;
        public Text TxtNumberPlayer;
        public Text TxtRoomFee;
        public Text TxtPrize;
        public Text TxtTime;
        public Text TxtFreeTicket;
        
        /// <summary>
        /// The running countdown, or null when none is running; MapData checks it before every
        /// restart.
        /// </summary>
        private Coroutine _coroutine;


        private void Start()
        {
            // Hides the free-ticket marker on start; nothing in this class shows it again.
            Init();
        }

        public void Init()
        {
            ObjFreeTicket.SetActive(false);
        }

        public void MapData(ETourMode mode, ETourType room, List<MultiRoomInfo> roomsInfo = null)
        {
            switch (mode)
            {
                // Ten-player rooms have no timer, so the countdown is stopped and the prize is
                // computed for 0 players.
                case ETourMode.Player10:
                    TxtNumberPlayer.text = "10 Players";
                    ObjTimer.SetActive(false);
                    if (_coroutine != null)
                    {
                        StopCoroutine(_coroutine);
                    }
                    _coroutine = null;
                    switch (room)
                    {
                        case ETourType.Room1:
                            TxtRoomFee.text = "10.000";
                            TxtPrize.text =
                                Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance.PrizeByPlayers(0, 10000));
                            break;
                        case ETourType.Room2:
                            TxtRoomFee.text = "50.000";
                            TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance.PrizeByPlayers(0, 50000));
                            break;
                        case ETourType.Room3:
                            TxtRoomFee.text = "100.000";
                            TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance.PrizeByPlayers(0, 100000));
                            break;
                    }
                    break;
                case ETourMode.MultiPlayer:
                    ObjTimer.SetActive(true);
                    if (_coroutine != null)
                    {
                        StopCoroutine(_coroutine);
                    }
                    // The countdown always takes the first room's RemainTime, whichever room this
                    // card shows. With no list or an empty one it gets 0, so the loop never runs
                    // and the time label keeps its old text.
                    _coroutine = StartCoroutine(CountDown(roomsInfo == null || roomsInfo.Count <= 0 ? 0 : roomsInfo[0].RemainTime));
                    switch (room)
                    {
                        case ETourType.Room1:
                            TxtRoomFee.text = "10.000";
                            if (roomsInfo != null && roomsInfo.Count > 0)
                            {
                                // The rooms list is indexed by room, 0 to 2; a list too short
                                // for the room number shows zero players.
                                TxtNumberPlayer.text = roomsInfo[0].Players + "/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(roomsInfo[0].Players, 10000));
                            }
                            else
                            {
                                TxtNumberPlayer.text = "0/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(0, 10000));
                            }
                          
                            break;
                        case ETourType.Room2:
                            TxtRoomFee.text = "50.000";
                            // Index 1 needs at least two rooms, hence Count > 1; Room3 likewise
                            // needs three.
                            if (roomsInfo != null && roomsInfo.Count > 1)
                            {
                                TxtNumberPlayer.text = roomsInfo[1].Players + "/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(roomsInfo[1].Players, 50000));
                            }
                            else
                            {
                                TxtNumberPlayer.text = "0/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(0, 50000));
                            }
                            break;
                        case ETourType.Room3:
                            TxtRoomFee.text = "100.000";
                            if (roomsInfo != null && roomsInfo.Count > 2)
                            {
                                TxtNumberPlayer.text = roomsInfo[2].Players + "/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(roomsInfo[2].Players, 100000));
                            }
                            else
                            {
                                TxtNumberPlayer.text = "0/200 Players";
                                TxtPrize.text = Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance
                                    .PrizeByPlayers(0, 100000));
                            }
                                
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the remaining time once per second while counting down. Example: a time of 3
        /// writes the labels for 3, 2 and 1 one second apart, then ends with the label left on 1.
        /// </summary>
        IEnumerator CountDown(long time)
        {
            while (time > 0)
            {
                TxtTime.text = "00:" + Utils.SecondToDateTime(time);
                time--;
                yield return new WaitForSeconds(1);
            }
        }
    }
}

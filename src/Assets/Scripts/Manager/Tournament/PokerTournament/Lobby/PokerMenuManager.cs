/*
 * Lists poker tournament sessions as room cards, split into an ongoing tab and an upcoming tab,
 * with a toggle between list and grid views. While enabled it polls GetTourInfo every 30 seconds.
 * The session reply is cached and passed to ShowRoomInfo, which hides every pooled card, filters
 * and sorts the sessions for the active tab, resizes the scroll content and fills cards taken from
 * GetRoomObj. A second request in the same poll updates a count of history entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;
using TournamentSession = Assets.Scripts.Model.Tournament.PokerTournament.TournamentSession;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerMenuManager : BSingleton<PokerMenuManager>
    {
        public GameObject PokerTourRoom;
        public Text TxtNumTour;
        public Button BtnOnGoing;
        public Button BtnCommingSoon;
        public Button BtnGridRoom;
        public Image ImgActiveGoing;
        public Image ImgActiveComming;
        public Image ImgEffectGoing;
        public Image ImgEffectComming;
        public GameObject RoomList;
        public GameObject RoomGrid;
        /// <summary>
        /// True means the ongoing tab; kept so each poll redraws the tab the user picked.
        /// </summary>
        private bool _curState = true;
        public List<GameObject> ListRoom = new List<GameObject>();
        private List<TournamentSession> _tourInfo;
        public RectTransform ScrollRoom;
        private bool _isShowGrid;
        /// <summary>
        /// Content size captured on the first draw that has data, restored whenever four or fewer
        /// cards show.
        /// </summary>
        private Vector2? _defaultScrollSize;

        void Start()
        {
            BtnOnGoing.onClick.AddListener(() => { ShowRoomInfo(true); });
            BtnCommingSoon.onClick.AddListener(() => { ShowRoomInfo(false); });
            BtnGridRoom.onClick.AddListener(ShowGridRoom);
        }

        public void ShowGridRoom()
        {
            // The flag starts false, so the first click shows the grid and hides the list.
            _isShowGrid = !_isShowGrid;
            RoomGrid.SetActive(_isShowGrid);
            RoomList.SetActive(!_isShowGrid);
        }

        public GameObject GetRoomObj()
        {
            // Reuses the first inactive card; the caller must activate it, otherwise the next call
            // returns the same object.
            for (var i = 0; i < ListRoom.Count; i++)
            {
                if (ListRoom[i].activeSelf) continue;
                return ListRoom[i];
            }
            // With no free card, clones the template under the same parent, resets scale to 1 and
            // z to 0, and adds it to the pool inactive.
            var obj = Instantiate(PokerTourRoom);
            obj.transform.SetParent(PokerTourRoom.transform.parent);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0);
            obj.SetActive(false);
            ListRoom.Add(obj);
            return obj;
        }

        private void ShowRoomInfo(bool isActive)
        {
            _curState = isActive;
            ImgActiveGoing.gameObject.SetActive(isActive);
            ImgActiveComming.gameObject.SetActive(!isActive);
            ImgEffectGoing.gameObject.SetActive(isActive);
            ImgEffectComming.gameObject.SetActive(!isActive);
            // The button of the tab already shown is made non-interactable.
            BtnOnGoing.interactable = !isActive;
            BtnCommingSoon.interactable = isActive;
            foreach (var obj in ListRoom)
            {
                obj.SetActive(false);
            }
            if (_tourInfo == null) return;
            // Ongoing sessions have RemainTime at or below zero; upcoming ones have it above zero.
            var listDataShow = !isActive ? _tourInfo.FindAll(x => x.RemainTime > 0) : _tourInfo.FindAll(x => x.RemainTime <= 0);
            if (_defaultScrollSize == null) _defaultScrollSize = ScrollRoom.sizeDelta;
            if (listDataShow.Count > 4)
            {
                // Beyond four cards the content widens by 217 per card, e.g. 6 cards gives width
                // 1302. At four or fewer the original size is restored.
                ScrollRoom.sizeDelta = new Vector2(217 * listDataShow.Count, 275);
            }
            else
            {
                ScrollRoom.sizeDelta = _defaultScrollSize.Value;
            }
            // Scrolls back to the start after each redraw.
            ScrollRoom.anchoredPosition = Vector3.zero;
            ScrollRoom.GetComponent<GridLayoutGroup>().childAlignment = listDataShow.Count > 4 ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;

            // Uses TournamentSession's default ordering.
            listDataShow.Sort();
            foreach (var info in listDataShow)
            {
                var tourObj = GetRoomObj();
                tourObj.GetComponent<PokerTourRoom>().MapData(info);
            }
        }

        private void OnEnable()
        {
            // The first poll runs at once; InvokeRepeating finds the method by name, so renaming
            // GetTourInfo stops the polling.
            InvokeRepeating("GetTourInfo", 0, 30);
        }

        private void OnDisable()
        {
            CancelInvoke("GetTourInfo");
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void GetTourInfo()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetCurrentSessionPoker(3, response =>
            {
                _tourInfo = response;
                // With no ongoing sessions the upcoming tab is forced, which also sets _curState
                // to false for later polls.
                if (_tourInfo != null && _tourInfo.Count(x => x.RemainTime <= 0) > 0)
                {
                    ShowRoomInfo(_curState);
                }
                else
                {
                    ShowRoomInfo(false);
                }
            }, 0);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetAccountHistoryPoker(1, 100, response =>
            {
                // Shows how many history entries have Status zero or below.
                TxtNumTour.text = response.Count(x => x.Status <= 0).ToString();
            });
        }
    }
}

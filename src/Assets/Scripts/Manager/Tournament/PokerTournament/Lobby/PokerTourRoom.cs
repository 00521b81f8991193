/*
 * Shows one tournament card in the lobby list. MapData fills it from a session, chooses sprites by
 * room, and restarts a per-second countdown. Clicking the card fetches the current sessions again
 * and passes the matching one to the linked detail panel.
 */
using Assets.Scripts.Model.Tournament.PokerTournament;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable InconsistentNaming
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerTourRoom : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Set by MapData and used on click to pick this card's session out of the fresh response.
        /// </summary>
        public long TournamentId;

        public Image Background;

        public Image IconGame;

        public ETourType RoomType;

        public Text TxtPlayerNum;

        public Text TxtFee;

        public Text TxtTimeStart;

        public Text TxtTimeRemain;

        public Text TxtFreeTicket;

        public GameObject ObjFreeTicket;

        public PokerTourRoomDetail RoomDetail;

        public List<Sprite> BgSprites;

        public List<Sprite> IconSprites;

        /// <summary>
        /// Handle of the countdown, kept so remapping or disabling can stop it.
        /// </summary>
        private Coroutine _countDownCo;

        #endregion

        #region Public Methods

        // Use this for initialization
        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(ShowRoomDetail);
        }

        private void ShowRoomDetail()
        {
            // Fetches fresh session data on each click rather than reusing what MapData received;
            // Find gives null when no session matches both room and tournament, and that null is
            // passed on as is.
            GameManager.Instance.Connector.GetCurrentSessionPoker(3, response =>
            {
                RoomDetail.MappingRoomInfo(response.Find(x => x.RoomID == (int)RoomType && x.TournamentID == TournamentId));
            }, (int)RoomType);
        }
        public void MapData(TournamentSession roomInfo = null)
        {
            if (roomInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            RoomType = (ETourType)roomInfo.RoomID;
            gameObject.SetActive(true);
            TournamentId = roomInfo.TournamentID;
            // Room IDs index the sprite lists starting from 1, so RoomID 3 uses element 2; each
            // list needs at least as many sprites as the highest room ID.
            Background.sprite = BgSprites[roomInfo.RoomID - 1];
            IconGame.sprite = IconSprites[roomInfo.RoomID - 1];
            TxtPlayerNum.text = "<color=#fff200>" + roomInfo.Entry+ "</color><color=white> lượt</color>";
            TxtFee.text = "<color=white>Phí: </color><color=#fff200>" + Utils.NumberGroup(roomInfo.PrizeValue) + "</color>";
            TxtTimeStart.text = "<color=#fff200>" + roomInfo.StartTime.Hour + "h:" + roomInfo.StartTime.ToString("mm")+ " "+roomInfo.StartTime.ToString("dd/MM") + "</color>";
            // The free-ticket badge appears only for a positive ticket count, though its text is
            // written either way.
            ObjFreeTicket.SetActive(roomInfo.Tiket > 0);
            TxtFreeTicket.text = "Vé miễn phí: " + roomInfo.Tiket;
            if (_countDownCo != null)
            {
                StopCoroutine(_countDownCo);
            }
            // Unity cannot start a coroutine on an inactive object, so the countdown starts only
            // while the card is active in the hierarchy.
            if (this.gameObject.activeInHierarchy)
                _countDownCo = StartCoroutine(CountDown(roomInfo.RemainTime));
        }

        private void OnDisable()
        {
            // Stops the countdown when the card is hidden; the next MapData starts it again.
            if (_countDownCo != null)
            {
                StopCoroutine(_countDownCo);
            }
        }

        /// <summary>
        /// Counts down from the given seconds, refreshing the text once per second, and ends by
        /// writing zeros; a time of zero or less writes zeros at once.
        /// </summary>
        IEnumerator CountDown(int time)
        {
                while (time > 0)
                {
                    TxtTimeRemain.text = Utils.SecondToDateTime(time);
                    time--;
                    yield return new WaitForSeconds(1f);
                }
                TxtTimeRemain.text = "00:00:00";
        }

        #endregion
    }
}

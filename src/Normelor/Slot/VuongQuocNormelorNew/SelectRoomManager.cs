/*
 * Runs the picker for three rooms. While the object is enabled, GetJackpotAll polls for all three
 * jackpots every five seconds and animates each room button's counter toward the new value.
 * Choosing a room asks the hub to join. Only if that succeeds does HandleSelectRoom set the room
 * id and bet, load the room's symbols, hide the picker and request that bet's jackpot. Hiding the
 * picker triggers OnDisable, which stops the polling until the picker is shown again.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class SelectRoomManager : BSingleton<SelectRoomManager>
    {
        public ViewContainer Container;

        private Button _btnRoom1;
        private Button _btnRoom2;
        private Button _btnRoom3;
        private TextNumberHelper _txtJackpot1;
        private TextNumberHelper _txtJackpot2;
        private TextNumberHelper _txtJackpot3;

        private GameObject _imgGlow1;
        private GameObject _imgGlow2;
        private GameObject _imgGlow3;

        private long _jackpot1 = 0;
        private long _jackpot2 = 0;
        private long _jackpot3 = 0;

        private void OnEnable()
        {
            // GetJackpotAll is called by its name string, so renaming the method stops the polling
            // without an error. The first call runs at once, then every 5 seconds.
            InvokeRepeating("GetJackpotAll", 0, 5);
            Container.PanelMash.SetActive(true);
            Container.PanelMashPlayTry.SetActive(true);
        }

        private void OnDisable()
        {
            CancelInvoke("GetJackpotAll");
        }


        void Start()
        {
            Init();
            Container.PanelMash.SetActive(true);
            ResetAll();
            InvokeRepeating("GetJackpotAll", 0, 5);
        }

        private void Init()
        {
            _btnRoom1 = transform.FindChild("BtnRoom1").GetComponent<Button>();
            _btnRoom2 = transform.FindChild("BtnRoom2").GetComponent<Button>();
            _btnRoom3 = transform.FindChild("BtnRoom3").GetComponent<Button>();

            _imgGlow1 = _btnRoom1.transform.FindChild("ImgGlow1").gameObject;
            _imgGlow2 = _btnRoom2.transform.FindChild("ImgGlow2").gameObject;
            _imgGlow3 = _btnRoom3.transform.FindChild("ImgGlow3").gameObject;

            _txtJackpot1 = _btnRoom1.transform.FindChild("TxtJackpot1").GetComponent<TextNumberHelper>();
            _txtJackpot2 = _btnRoom2.transform.FindChild("TxtJackpot2").GetComponent<TextNumberHelper>();
            _txtJackpot3 = _btnRoom3.transform.FindChild("TxtJackpot3").GetComponent<TextNumberHelper>();

            _btnRoom1.ClickListener(() =>
            {
                OnSelectRoom(1);
            });
            _btnRoom2.ClickListener(() =>
            {
                OnSelectRoom(2);
            });
            _btnRoom3.ClickListener(() =>
            {
                OnSelectRoom(3);
            });
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void GetJackpotAll()
        {
            // OnEnable runs before Start, so the first polled call can come before Init; in that
            // case the text fields are looked up here. Listeners and glow objects are still left
            // to Init.
            if (_txtJackpot1 == null)
            {
                _btnRoom1 = transform.FindChild("BtnRoom1").GetComponent<Button>();
                _btnRoom2 = transform.FindChild("BtnRoom2").GetComponent<Button>();
                _btnRoom3 = transform.FindChild("BtnRoom3").GetComponent<Button>();
                _txtJackpot1 = _btnRoom1.transform.FindChild("TxtJackpot1").GetComponent<TextNumberHelper>();
                _txtJackpot2 = _btnRoom2.transform.FindChild("TxtJackpot2").GetComponent<TextNumberHelper>();
                _txtJackpot3 = _btnRoom3.transform.FindChild("TxtJackpot3").GetComponent<TextNumberHelper>();
            }

            // Unity's bool check on an object is false for a missing or destroyed component, so no
            // request is sent unless all three counters were found.
            if (_txtJackpot1 && _txtJackpot2 && _txtJackpot3)
            {
                GameManager.Instance.Connector.GetJackPotAllVqrNew(jackPot =>
                {
                    // A reply that doesn't hold exactly three values sends all three counters
                    // toward 0.
                    if (jackPot.Count == 3)
                    {
                        _jackpot1 = jackPot[0];
                        _jackpot2 = jackPot[1];
                        _jackpot3 = jackPot[2];
                    }
                    else
                    {
                        _jackpot1 = 0;
                        _jackpot2 = 0;
                        _jackpot3 = 0;
                    }
                    _txtJackpot1.StartIncreaseTo(_jackpot1);
                    _txtJackpot2.StartIncreaseTo(_jackpot2);
                    _txtJackpot3.StartIncreaseTo(_jackpot3);
                });
            }
        }

        private void OnSelectRoom(int roomId)
        {
			ResetAll();
			// HandleSelectRoom runs only when the hub reports success, so a failed join leaves the
			// picker open with every glow off.
			SlotManager<VQRNewManager>.Instance.Hub.PlayNow (1, roomId, false, (isSuccess) => {
				if (isSuccess)
					HandleSelectRoom(roomId);
			});
        }

        public void HandleSelectRoom(int roomId)
        {
            SlotManager<VQRNewManager>.Instance.RoomId = roomId;
            // The bet is 10 raised to roomId + 1: room 1 gives 100, room 2 gives 1000 and room 3
            // gives 10000.
            BSingleton<MenuManager>.Instance.BetValue = (int)Mathf.Pow(10f, roomId + 1);
            SetUiRoom(roomId);
            // StartPlay hides this object before the jackpot request, so the room counters stop
            // updating from this point.
            StartPlay();
			SlotManager<VQRNewManager>.Instance.Hub.GetJackpot(1, BSingleton<MenuManager>.Instance.BetValue);
			Container.TxtBetValue.text = Utils.NumberGroup(BSingleton<MenuManager>.Instance.BetValue);
        }

        /// <summary>
        /// Switches the shared container from the picker to the play view. The play-try button
        /// shows, the play-real button hides, and the session and win labels reset to "#" and "0".
        /// SpinManager then loads the symbols of the room set just before. The free-ticket label is
        /// hidden only when a player exists and has no ticket balance left.
        /// </summary>
        public void StartPlay()
        {
            SoundManager.Instance.Sound_Select_Room.Play();
            SoundManager.Instance.Sound_Music_Bg.Stop();
            ResetUiSelectRoom();
            gameObject.SetActive(false);
            Container.ImgPlayTry.SetActive(false);
            Container.BtnPlayReal.gameObject.SetActive(false);
            Container.BtnPlayTry.gameObject.SetActive(true);
            Container.PanelMash.SetActive(false);
            Container.PanelMashPlayTry.SetActive(false);
            Container.TxtMaPhien.text = "#";
            Container.TxtWin.text = "0";
            SpinManager.Instance.InitSlotItems(SlotManager<VQRNewManager>.Instance.RoomId);
            if (SlotManager<VQRNewManager>.Instance.GamePlayer != null && SlotManager<VQRNewManager>.Instance.GamePlayer.SlotInfo.TicketBalance <= 0 )
                Container.TxtVeFree.gameObject.SetActive(false);
            Container.BtnSanh.gameObject.SetActive(false);
            Container.BtnBackRoom.gameObject.SetActive(true);
        }

        public void SetUiRoom(int roomId)
        {
            SetUIRoom1(roomId == 1);
            SetUIRoom2(roomId == 2);
            SetUIRoom3(roomId == 3);
            MenuManager.Instance.SetRoomUI(roomId);
        }

        public void SetUIRoom1(bool isSelect)
        {
            _imgGlow1.gameObject.SetActive(isSelect);
        }

        public void SetUIRoom2(bool isSelect)
        {
            _imgGlow2.gameObject.SetActive(isSelect);
        }

        public void SetUIRoom3(bool isSelect)
        {
            _imgGlow3.gameObject.SetActive(isSelect);
        }


        /// <summary>
        /// Same effect as ResetUiSelectRoom: all three glows are switched off.
        /// </summary>
        public void ResetAll()
        {
            SetUIRoom1(false);
            SetUIRoom2(false);
            SetUIRoom3(false);
        }

        public void ResetUiSelectRoom()
        {
            _imgGlow1.gameObject.SetActive(false);
            _imgGlow2.gameObject.SetActive(false);
            _imgGlow3.gameObject.SetActive(false);
        }
    }
}

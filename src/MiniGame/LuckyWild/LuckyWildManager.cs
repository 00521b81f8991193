/*
 * Runs the LuckyWild slot panel: buttons choose room, bet type, speed and auto-spin count, and
 * spins go to the server through the hub. OnClickSpin starts the reels and CallSpin sends the
 * request. The reply arrives in ResultSpin, which stores _spinData and hands the reel data to
 * SpinManager. SpinDone then starts IEShowWin, which plays the wild, win, big-win or jackpot
 * presentation, updates the balance, and chains the next OnClickSpin while auto spins remain.
 * Room, bet type, auto flag and remaining count live in _autoSlotConfig, the entry shared through
 * GameManager. When the panel is hidden during auto-spin, OnDisable keeps spinning on a 4 s timer,
 * and OnEnable cancels that timer and resumes with the remaining count.
 */
using MiniGame.LuckyWild;
using Assets.Scripts.Model.AutoMiniGame;
using Assets.Scripts.Model.LuckyWild;
using Assets.Scripts.Server;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace MiniGame.LuckyWild
{
    public class LuckyWildManager : BSingleton<LuckyWildManager>
    {
        //Các nút chủ yếu 
        public TextNumberHelper TxtJackpot;
        public Button BtnRank;
        public Button BtnHistory;
        public Button BtnGuide;
        public Button BtnSoundOn;
        public Button BtnSoundOff;
        public Button BtnClose;

        //Chọn room và money
        public Button BtnMoney;
        public GameObject IconNormelor;
        public GameObject IconXu;
        public Button BtnRoom1;
        public Button BtnRoom2;
        public Button BtnRoom3;

        //Hiển thị phiên quay và kết quả quay
        public Text TxtSession;
        public GameObject ObjLine;
        public GameObject Message;
        public Text TxtMessage;
        public GameObject PanelGuide;

        //Các nút liên quan đến quay
        public Button BtnSpin;
        public Button BtnStop;
        public Button BtnSpeed;
        public Text TxtSpeed;


        //Quay và trả thưởng
        public TextNumberHelper TxtPrizeValue;
        public Text TxtWinValue;
        public Text TxtAutoTimes;

        public Button BtnAutoSpin;
        public GameObject PanelAuto;
        public Button BtnAuto10;
        public Button BtnAuto20;
        public Button BtnAuto50;
        public Button BtnAuto100;
        public Button BtnAuto1000;
        public Button BtnAuto5000;

        //Khác
        public Animator SpinAnim;

        /// <summary>
        /// Taken from GameManager in OnEnable; every spin, jackpot and hide request goes through
        /// it.
        /// </summary>
        private LuckyWildHub _hub;
        /// <summary>
        /// Last spin reply, read by SpinDone, IEShowWin and UpdateBalance; null until the first
        /// reply, so UpdateBalance returns early before then.
        /// </summary>
        private LWSpinData _spinData;
        /// <summary>
        /// Wild multipliers for the current spin, filled in IEShowWin and cleared when each spin
        /// starts.
        /// </summary>
        private List<int> _listWildData = new List<int>();
        /// <summary>
        /// Shared entry from GameManager.AutoSlotMiniGames, not a copy made here: room, bet type (1
        /// or 2), auto flag and remaining count persist across enable and disable, so every change
        /// made here carries over.
        /// </summary>
        private AutoSlotMiniGame _autoSlotConfig;
        /// <summary>
        /// Cycles 1, 2, 3, 1 in OnClickSpeed; IEShowWin shortens its waits as it rises.
        /// </summary>
        private int _speed = 1;
        /// <summary>
        /// False from OnClickSpin until SpinDone, and again during the wild sequence; room, money
        /// and auto clicks are refused while it is false.
        /// </summary>
        private bool _isSpinDone;

        //Màu khi chọn xu hay normelor
        private Color _colorNormelor = new Color(1f, 0.27058825f, 0.44313726f, 1f);
        private Color _colorXu = new Color(0.9254902f, 0.92156863f, 0.7490196f, 1f);

        void Start()
        {
            // Re-centres the panel and scales it to 0.9 when it starts.
            this.transform.localPosition = new Vector3(0,0,0); 
            this.transform.localScale = new Vector3(0.9f, 0.9f, 1f); 
            
            BtnSpin.onClick.AddListener(OnClickSpin);
            // The room ids are integer literals taken as byte, matching the OnClickRoom parameter.
            BtnRoom1.onClick.AddListener(delegate () { OnClickRoom(1); });
            BtnRoom2.onClick.AddListener(delegate () { OnClickRoom(2); });
            BtnRoom3.onClick.AddListener(delegate () { OnClickRoom(3); });

            BtnStop.onClick.AddListener(OnClickStopAuto);
            BtnAutoSpin.onClick.AddListener(OnClickAuto);
            BtnAuto10.onClick.AddListener(() => { SetAuto(10); });
            BtnAuto20.onClick.AddListener(() => { SetAuto(20); });
            BtnAuto50.onClick.AddListener(() => { SetAuto(50); });
            BtnAuto100.onClick.AddListener(() => { SetAuto(100); });
            BtnAuto1000.onClick.AddListener(() => { SetAuto(1000); });
            BtnAuto5000.onClick.AddListener(() => { SetAuto(5000); });

            BtnSpeed.onClick.AddListener(OnClickSpeed);
            BtnMoney.onClick.AddListener(OnClickMoney);
            BtnRank.onClick.AddListener(OnClickRank);
            BtnHistory.onClick.AddListener(OnClickHistory);
            BtnGuide.onClick.AddListener(OnClickGuide);
            BtnSoundOn.onClick.AddListener(OnClickSound);
            BtnSoundOff.onClick.AddListener(OnClickSound);
            BtnClose.onClick.AddListener(OnClickCloseGame);
        }

        void OnEnable()
        {
            BDontDestroySingleton<GameManager>.Instance.CancelAutoLuckyWild();

            _hub = BDontDestroySingleton<GameManager>.Instance.LuckyWildHub;
            _hub.Init();

            _autoSlotConfig = GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild];

            // Stops the background CallSpin repeat that OnDisable starts when the panel was hidden
            // mid auto-spin; without this, the timer and the panel's own chain would both send
            // spins.
            CancelInvoke("CallSpin");

            // First jackpot request after 1 s, then every 5 s until OnDisable cancels it.
            InvokeRepeating("GetJackpot", 1f, 5f);
            SetRoomStatus(_autoSlotConfig.RoomId);
            SetMoneyStatus(_autoSlotConfig.BetType);

            TxtSession.text = "#";
            TxtAutoTimes.text = "0";
            TxtSpeed.text = "x" + _speed;
            SpinAnim.SetBool("isSpinning", false);
            SpinAnim.SetBool("isWin", false);
            _isSpinDone = true;

            if (_autoSlotConfig.IsAutoSlot)
            {
                // After a 0.25 s delay, SetAuto restarts with the remaining count, which shows
                // Stop again and sends a spin at once.
                StartCoroutine(IEContinuedAuto(_autoSlotConfig.AutoSpinTimes));
            }
            else
            {
                _isSpinDone = true;
                BtnStop.gameObject.SetActive(false);
                BtnSpin.gameObject.SetActive(true);
                BtnSpin.interactable = true;

                if (BSingleton<SpinManager>.Instance != null)
                {
                    // If a SpinManager exists, its reels are stopped at once so no stale animation
                    // is left from a hidden run.
                    BSingleton<SpinManager>.Instance.StopSpinImmediate();
                }
            }
        }

        void OnDisable()
        {
            ResetUIData();
            CancelInvoke("GetJackpot");


            // While auto is on, the hidden panel keeps spinning: CallSpin runs immediately, then
            // every 4 s. Each call decrements the count and cancels the repeat at zero, and
            // ResultSpin updates the balance directly because the panel is inactive.
            if (_autoSlotConfig.IsAutoSlot)
            {
               
                InvokeRepeating("CallSpin", 0, 4f);
            }
            else
            {
                _isSpinDone = true;
                BtnSpin.interactable = true;
                BtnStop.gameObject.SetActive(false);
            }

            // Writes the last reply's balance into the account before leaving.
            UpdateBalance();
            HideMessage();
            BSingleton<StatisticManager>.Instance.OnClickClose();
        }

        void OnDestroy()
        {
            // GameManager is checked for null before use.
            if (BDontDestroySingleton<GameManager>.Instance != null)
            {
                BDontDestroySingleton<GameManager>.Instance.AutoSlotLuckyWild();
            }
        }

        /// <summary>
        /// Used by the Spin button, by SetAuto and by the auto chain at the end of IEShowWin.
        /// Sound, UI reset and reel animation happen only when the panel is visible, but CallSpin
        /// always sends the request.
        /// </summary>
        private void OnClickSpin()
        {
            _isSpinDone = false;
            _listWildData.Clear();
            PanelAuto.SetActive(false);

            if (gameObject.activeInHierarchy)
            {
                BSingleton<SoundManager>.Instance.MainSpin.Play();
                ResetUIData();
                BtnSpin.interactable = false;
                BSingleton<SpinManager>.Instance.StartSpin();
            }

            CallSpin();
            SpinAnim.SetBool("isSpinning", true);
            SpinAnim.SetBool("isWin", false);
        }

        private IEnumerator IEContinuedAuto(int times)
        {
            yield return new WaitForSeconds(0.25f);
            SetAuto(times);
        }

        /// <summary>
        /// Clears the session, prize and win line but leaves the auto count and buttons alone;
        /// ResetAll also resets those.
        /// </summary>
        private void ResetUIData()
        {
            TxtSession.text = "#";
            TxtPrizeValue.SetToNull();
            ObjLine.SetActive(false);
        }

        /// <summary>
        /// Returns the controls to idle: the Spin button is shown and enabled, Stop is hidden and
        /// the count shows 0. _autoSlotConfig is not changed here.
        /// </summary>
        void ResetAll() {
            TxtSession.text = "#";
            TxtPrizeValue.SetToNull();
            TxtAutoTimes.text = "0";
            ObjLine.SetActive(false);
            PanelAuto.SetActive(false);
            BtnSpin.gameObject.SetActive(true);
            BtnSpin.interactable = true;
            BtnStop.gameObject.SetActive(false);
        }

        /// <summary>
        /// Refused during auto-spin (message 1) or mid-spin (message 2). Otherwise the room is
        /// stored in the shared config, so the next CallSpin and GetJackpot use it, and the jackpot
        /// is fetched again.
        /// </summary>
        private void OnClickRoom(byte roomId)
        {
            PanelAuto.SetActive(false);
            if (_autoSlotConfig.IsAutoSlot)
            {
                StartCoroutine(ShowMessage(1));
                return;
            }
            if (!_isSpinDone)
            {
                StartCoroutine(ShowMessage(2));
                return;
            }

            _autoSlotConfig.RoomId = roomId;

            ResetUIData();
            GetJackpot();
            SetRoomStatus(roomId);
        }

        /// <summary>
        /// Disables the current room's button so it reads as selected; an id other than 1 to 3
        /// leaves all three unchanged.
        /// </summary>
        private void SetRoomStatus(byte roomId)
        {
            if (roomId == 1)
            {
                BtnRoom1.interactable = false;
                BtnRoom2.interactable = true;
                BtnRoom3.interactable = true;
            }
            else if (roomId == 2)
            {
                BtnRoom1.interactable = true;
                BtnRoom2.interactable = false;
                BtnRoom3.interactable = true;
            }
            else if (roomId == 3)
            {
                BtnRoom1.interactable = true;
                BtnRoom2.interactable = true;
                BtnRoom3.interactable = false;
            }
        }
        
        /// <summary>
        /// Opens or closes the count panel only when the panel is idle and not already
        /// auto-spinning.
        /// </summary>
        private void OnClickAuto()
        {
            if (_autoSlotConfig.IsAutoSlot || !_isSpinDone) return;

            if (PanelAuto.activeSelf)
            {
                PanelAuto.SetActive(false);
            }
            else
            {
                PanelAuto.SetActive(true);
            }
        }

        /// <summary>
        /// Clears the auto flag and count. A pending CallSpin repeat sees the count at 0 and
        /// cancels itself, and IEShowWin stops chaining because the flag is false.
        /// </summary>
        private void OnClickStopAuto()
        {
            _autoSlotConfig.IsAutoSlot = false;
            _autoSlotConfig.AutoSpinTimes = 0;
            TxtAutoTimes.text = "0";
            BtnStop.gameObject.SetActive(false);
        }

        /// <summary>
        /// Example: SetAuto(10) sets the count to 10, then OnClickSpin calls CallSpin, which sends
        /// a spin and lowers it to 9. Each finished IEShowWin chains another spin until it reaches
        /// 0.
        /// </summary>
        private void SetAuto(int times)
        {
            PanelAuto.SetActive(false);
            _autoSlotConfig.IsAutoSlot = true;
            _autoSlotConfig.AutoSpinTimes = times;
            TxtAutoTimes.text = times.ToString();
            BtnStop.gameObject.SetActive(true);

            OnClickSpin();
        }

        private void OnClickSpeed()
        {
            if (_speed < 3)
            {
                _speed++;
            }
            else
            {
                _speed = 1;
            }

            TxtSpeed.text = "x" + _speed;

            // The reel speed is passed to SpinManager along with the label.
            BSingleton<SpinManager>.Instance.SetSpeed(_speed);
        }

        /// <summary>
        /// Toggles the bet type between 1 and 2 only when idle and not auto-spinning, then fetches
        /// the jackpot for the new type and recolours it.
        /// </summary>
        private void OnClickMoney()
        {
            PanelAuto.SetActive(false);
            if (_autoSlotConfig.IsAutoSlot)
            {
                StartCoroutine(ShowMessage(1));
            }
            else if (!_isSpinDone)
            {
                StartCoroutine(ShowMessage(2));
            }
            else
            {
                ResetUIData();

                //1 tiền normelor; 2 tiền xu
                if (_autoSlotConfig.BetType == 1)
                {
                    _autoSlotConfig.BetType = 2;

                    GetJackpot();
                }
                else
                {
                    _autoSlotConfig.BetType = 1;

                    GetJackpot();
                }

                SetMoneyStatus(_autoSlotConfig.BetType);
            }
        }

        /// <summary>
        /// Type 1 hides the coin icon; any other value is shown as coin.
        /// </summary>
        private void SetMoneyStatus(int type)
        {
            if (type == 1)
            {
                IconXu.SetActive(false);
                TxtJackpot.GetComponent<Text>().color = _colorNormelor;
            }
            else
            {
                IconXu.SetActive(true);
                TxtJackpot.GetComponent<Text>().color = _colorXu;
            }
        }

        private void OnClickRank()
        {
            // Rank and history both use the currently selected bet type.
            BSingleton<StatisticManager>.Instance.GetTopAccount(_autoSlotConfig.BetType); 
        }

        private void OnClickHistory()
        {
            BSingleton<StatisticManager>.Instance.GetHistory(_autoSlotConfig.BetType);
        }

        /// <summary>
        /// Which sound button is visible decides the direction: muting swaps it for the other one,
        /// and the reverse unmutes.
        /// </summary>
        private void OnClickSound()
        {
            if (BtnSoundOn.gameObject.activeSelf)
            {
                BtnSoundOn.gameObject.SetActive(false);
                BtnSoundOff.gameObject.SetActive(true);

                BSingleton<SoundManager>.Instance.OffSound(true);
            }
            else
            {
                BtnSoundOn.gameObject.SetActive(true);
                BtnSoundOff.gameObject.SetActive(false);

                BSingleton<SoundManager>.Instance.OffSound(false);
            }
        }

        private void OnClickGuide()
        {
            PanelGuide.SetActive(true);
        }

        private void OnClickCloseGame()
        {
            // ResetAll runs first; deactivating the object then triggers OnDisable, which cancels
            // the jackpot poll.
            ResetAll();

            _hub.LWHide();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Decrements only while auto is on and the count is positive. Example: count 1 sends the
        /// request, drops to 0, clears the flag and cancels the repeat. For a manual spin the count
        /// is already 0, so the flag is cleared and the cancel has nothing to stop.
        /// </summary>
        private void CallSpin()
        {
            _hub.LWSpin(_autoSlotConfig.BetType, _autoSlotConfig.RoomId);

            if (_autoSlotConfig.IsAutoSlot && _autoSlotConfig.AutoSpinTimes > 0)
            {
                _autoSlotConfig.AutoSpinTimes -= 1;
                TxtAutoTimes.text = _autoSlotConfig.AutoSpinTimes.ToString();
            }

            if (_autoSlotConfig.AutoSpinTimes <= 0)
            {
                _autoSlotConfig.IsAutoSlot = false;
                CancelInvoke("CallSpin");
            }
        }

        private void GetJackpot()
        {
            _hub.LWGetJackpot(_autoSlotConfig.BetType, _autoSlotConfig.RoomId);
        }

        /// <summary>
        /// A negative status stops auto-spinning. If the panel is visible, it also shows the
        /// message for that status, forces the reels to stop and resets the controls; SpinDone
        /// later skips IEShowWin for such a reply.
        /// </summary>
        public void ResultSpin(LWSpinData spinData)
        {
            _spinData = spinData;

            //Không quay được, có lỗi 
            if (spinData.ResponseStatus < 0)
            {
                _autoSlotConfig.IsAutoSlot = false;
                CancelInvoke("CallSpin");

                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(ShowMessage(spinData.ResponseStatus));
                    BSingleton<SpinManager>.Instance.ForceStopSpin();
                    ResetAll();
                }

                return;
            }

            //Khi giả lập quay 
            BSingleton<SpinManager>.Instance.GetData(spinData.SlotData);
            TxtSession.text = "#" + spinData.SpinID;

            //Tắt UI nếu giả lập hay tự động quay, quay quay xong cập nhật tiền luôn
            if (!gameObject.activeInHierarchy)
            {
                UpdateBalance();

                //Nếu hũ nổ cmn hủy tự quay
                if (spinData.IsJackPot > 0)
                {
                    _autoSlotConfig.IsAutoSlot = false;
                    CancelInvoke("CallSpin");
                }
            }
        }

        public void ResultJackpot(LWJackpotData jackpotData)
        {
            // Animates the jackpot counter towards the new fund value.
            TxtJackpot.StartIncreaseTo(jackpotData.JackpotFund);
        }

        /// <summary>
        /// Codes 1 to 5 are local states and negative codes are server statuses; the box shows for
        /// 2 s and is then cleared. Code 5 also resets the controls.
        /// </summary>
        public IEnumerator ShowMessage(long index)
        {
            Message.SetActive(true);

            switch (index)
            {
                case 1:
                    TxtMessage.text = "Đang quay tự động!";
                    break;
                case 2:
                    TxtMessage.text = "Đang quay!";
                    break;
                case 3:
                    TxtMessage.text = "Không lấy dữ liệu quay!";
                    break;
                case 4:
                    TxtMessage.text = "Mạng có vấn đề, đang kết nối lại!";
                    break;
                case 5:
                    TxtMessage.text = "Không thể kết nối mạng!";
                    ResetAll();
                    break;
                case -51:
                    TxtMessage.text = "Tài khoản không đủ để quay!";
                    break;
                case -99:
                    TxtMessage.text = "Có lỗi xảy ra!";
                    break;
            }

            yield return new WaitForSeconds(2f);
            TxtMessage.text = string.Empty;
            Message.SetActive(false);
        }

        /// <summary>
        /// Coroutines stop when the object is disabled, so OnDisable clears the box here directly.
        /// </summary>
        private void HideMessage()
        {
            TxtMessage.text = string.Empty;
            Message.SetActive(false);
        }

        /// <summary>
        /// Writes the reply balance into the account field matching the bet type, 1 normal and 2
        /// coin; any other type only refreshes the display.
        /// </summary>
        private void UpdateBalance()
        {
            if (_spinData == null) return;

            //Update Balance
            //1 tiền normelor; 2 tiền xu
            if (_autoSlotConfig.BetType == 1)
            {
                BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance = _spinData.Balance;
            }
            else if (_autoSlotConfig.BetType == 2)
            {
                BDontDestroySingleton<GameManager>.Instance.AccountInfo.CoinBalance = _spinData.Balance;
            }

            BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();
        }

        public void SpinDone()
        {
            SpinAnim.SetBool("isSpinning", false);
            SpinAnim.SetBool("isWin", false);
            _isSpinDone = true;

            // A failed reply already showed its message in ResultSpin, so no win presentation
            // runs.
            if (_spinData.ResponseStatus >= 0)
            {
                StartCoroutine(IEShowWin());
            }
        }

        /// <summary>
        /// Tiers, with BetValue 1000 as an example: a prize of 15000 (under 20 times the bet) is a
        /// normal win; 25000 is a big win unless IsJackPot is positive, which gives the jackpot
        /// effect. Wild data, when present, plays its multiplier wheels before the same tiers.
        /// </summary>
        private IEnumerator IEShowWin() {
            if (_spinData.PrizeValue > 0)
            {
                SpinAnim.SetBool("isSpinning", false);
                SpinAnim.SetBool("isWin", true);

                if (!string.IsNullOrEmpty(_spinData.WildData) && _spinData.WildMultiplier > 0)
                {
                    // Blocks room, money and auto clicks during the multi-second wild sequence.
                    _isSpinDone = false;
                    List<string> listWildString = _spinData.WildData.Split(',').ToList();
                    int wildCount = listWildString.Count;
                    // The loops below read wildCount entries from _listWildData, so ConvertSlot
                    // must fill at least that many from the comma-separated WildData.
                    Utils.ConvertSlot(_spinData.WildData, _listWildData, wildCount);
                    {
                        // Example: wilds 2 and 3 give 6, which is compared with WildMultiplier; on
                        // a mismatch the list is cleared and parsed again.
                        int multiplier = 1;
                        for (int i = 0; i < wildCount; i++)
                        {
                            multiplier *= _listWildData[i];
                        }

                        if (multiplier != _spinData.WildMultiplier) {
                            _listWildData.Clear();
                            Utils.ConvertSlot(_spinData.WildData, _listWildData, wildCount);
                        }

                        yield return new WaitForSeconds(1f);
                    }
                    // Each wild spins its wheel for 4 s before its multiplier is shown; two wilds
                    // take 8 s plus the 1 s before and 0.5 s after.
                    for (int i = 0; i < wildCount; i++)
                    {
                        BSingleton<SoundManager>.Instance.WildSpin.Play();
                        BSingleton<SpinManager>.Instance.StartSpinWild(_listWildData[i]);
                        Debug.Log(_listWildData[i]);

                        yield return new WaitForSeconds(4f);

                        BSingleton<SpinManager>.Instance.SetTextMultiplier(_listWildData[i]);
                    }

                    yield return new WaitForSeconds(0.5f);

                    // Same tiers as below, but without the speed-based shortening.
                    if (_spinData.PrizeValue < 20 * _spinData.BetValue)
                    {
                        BSingleton<SoundManager>.Instance.Win.Play();

                        TxtPrizeValue.IncreaseFromZeroTo(_spinData.PrizeValue);
                        ObjLine.SetActive(true);
                        yield return new WaitForSeconds(2f);

                        TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                        TxtPrizeValue.SetToNull();
                        ObjLine.SetActive(false);
                    }
                    else if (_spinData.PrizeValue >= 20 * _spinData.BetValue && _spinData.IsJackPot == 0)
                    {
                        BSingleton<SoundManager>.Instance.BigWin.Play();
                        BSingleton<EffectManager>.Instance.ShowEffectBigWin(_spinData.PrizeValue);

                        ObjLine.SetActive(true);
                        yield return new WaitForSeconds(5f);

                        TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                        ObjLine.SetActive(false);

                    }
                    else if (_spinData.IsJackPot > 0)
                    {
                        // A jackpot ends auto-spinning: the background repeat is cancelled and, if
                        // visible, OnClickStopAuto resets the counter and hides Stop.
                        if (_autoSlotConfig.IsAutoSlot)
                        {
                            CancelInvoke("CallSpin");
                            _autoSlotConfig.IsAutoSlot = false;

                            if (this.gameObject.activeInHierarchy)
                            {
                                OnClickStopAuto();
                            }
                        }

                        BSingleton<SoundManager>.Instance.Jackpot.Play();
                        BSingleton<EffectManager>.Instance.ShowEffectJackpot(_spinData.PrizeValue);
                        ObjLine.SetActive(true);
                        yield return new WaitForSeconds(5f);

                        TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                        ObjLine.SetActive(false);
                    }
                }
                else if (_spinData.PrizeValue < 20 * _spinData.BetValue)
                {
                    BSingleton<SoundManager>.Instance.Win.Play();
                    // Speed 3 shows the prize at once instead of counting up; the waits are 2, 1.5
                    // and 1 s for speeds 1, 2 and 3.
                    if (_speed < 3)
                    {
                        TxtPrizeValue.IncreaseFromZeroTo(_spinData.PrizeValue);
                    }
                    else
                    {
                        TxtPrizeValue.SetTo(_spinData.PrizeValue);
                    }
                    ObjLine.SetActive(true);

                    if (_speed == 1)
                    {
                        yield return new WaitForSeconds(2f);
                    }
                    else if (_speed == 2)
                    {
                        yield return new WaitForSeconds(1.5f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(1f);
                    }

                    TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                    TxtPrizeValue.SetToNull();
                    ObjLine.SetActive(false);
                }
                else if (_spinData.PrizeValue >= 20 * _spinData.BetValue && _spinData.IsJackPot == 0)
                {
                    BSingleton<SoundManager>.Instance.BigWin.Play();
                    BSingleton<EffectManager>.Instance.ShowEffectBigWin(_spinData.PrizeValue);
                    yield return new WaitForSeconds(5f);
                    TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                }
                else if (_spinData.IsJackPot > 0)
                {
                    if (_autoSlotConfig.IsAutoSlot)
                    {
                        CancelInvoke("CallSpin");
                        _autoSlotConfig.IsAutoSlot = false;

                        if (this.gameObject.activeInHierarchy)
                        {
                            OnClickStopAuto();
                        }
                    }

                    BSingleton<SoundManager>.Instance.Jackpot.Play();
                    BSingleton<EffectManager>.Instance.ShowEffectJackpot(_spinData.PrizeValue);
                    ObjLine.SetActive(true);
                    yield return new WaitForSeconds(5f);

                    TxtWinValue.text = Utils.NumberGroup(_spinData.PrizeValue);
                    ObjLine.SetActive(false);
                }
            }
            else
            {
                // No prize: only the win text is set to 0.
                TxtWinValue.text = "0";
            }

            // The balance is updated after the presentation so the displayed amount changes when
            // the win is shown.
            UpdateBalance();

            yield return new WaitForSeconds(0.5f);
            _isSpinDone = true;
            // Idle again after 0.5 s, so room, money and auto clicks work again.
            BtnSpin.interactable = true;

            // The next spin waits 1 s at speed 1, 0.5 s at speed 2 and none at speed 3;
            // OnClickSpin then calls CallSpin, which decrements the count.
            if (_autoSlotConfig.IsAutoSlot && _autoSlotConfig.AutoSpinTimes > 0)
            {
                if (_speed == 1)
                {
                    yield return new WaitForSeconds(1f);
                }
                else if (_speed == 2)
                {
                    yield return new WaitForSeconds(0.5f);
                }

                OnClickSpin();
            }
            else 
            {
                // Also runs after manual spins, resetting the auto state and hiding Stop.
                OnClickStopAuto();
            }
        }
    }

}

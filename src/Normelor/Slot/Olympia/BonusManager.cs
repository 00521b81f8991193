/*
 * Runs a two-stage bonus round. In the first stage the player taps one of twelve items per turn,
 * and each turn's prize adds to a running total. On the last turn the player picks one of three
 * coins to reveal a multiplier, and a result popup ends the round. StartGame reads the round state
 * from the game player's BonusGame data and resumes in whichever stage it belongs; in real play
 * each pick is sent to the hub and a BonusGameData reply is applied by CheckResultBonusGame, while
 * trial play replays prizes preloaded into _listPrizeTrial through CheckResultTrial. _bonusType,
 * _isPlayMinigame1 and _currentTurn are shared by both paths and decide which branch a result
 * takes, and with auto spin at turn 0 a countdown plays every turn at once and shows only the
 * final total.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// Singleton whose UI references are looked up by name in Init, which runs lazily on the first
    /// StartGame; members that touch these fields, Reset included, need StartGame to have run once.
    /// </summary>
    public class BonusManager : MonoBehaviour
    {
        GameObject _panelMinigame1;
        GameObject _panelMinigame2;

        // Mini game 1
        GameObject _objBocap;
        AnimationControl _animBocap;
        GameObject _panelAttackPoints;
        GameObject _panelMini2Content;
        /// <summary>
        /// Filled by Init with the BonusObject components added to children Btn1 to Btn12; each
        /// item's Id is its 1-based position.
        /// </summary>
        BonusObject[] _listBonusObject = new BonusObject[12];
        BonusGameData _bonusData;
        /// <summary>
        /// Prize of the latest minigame 1 pick, shown as a floating "+value" by SetText.
        /// </summary>
        int _prizeValue;                     // Giá trị giải thưởng
        /// <summary>
        /// Starts from the bonus data's total and grows by _prizeValue after every minigame 1 pick.
        /// </summary>
        long _awardedPrizeValue;          // Giải linh thưởng
        /// <summary>
        /// PrizeValue of the last BonusItemsData entry; the result popup treats it as the total
        /// after the multiplier, so _finalAwardedPrizeValue / _multiplier is the amount before it.
        /// </summary>
        long _finalAwardedPrizeValue;     // Số linh thưởng cộng tiền
        /// <summary>
        /// Multiplier of the last BonusItemsData entry; when it is 0, SetMultiplier_Minigame2
        /// reveals nothing, and in trial play it also picks the offered set in SetMultiplier.
        /// </summary>
        int _multiplier;                  // Hệ số linh thưởng

        TextNumberHelper _txtAwardedPrize;          // Giải linh thưởng
        Text _txtHitPrize;
        Text _txtMini2Prize;
        /// <summary>
        /// Auto play-all countdown in seconds, set to 16 by StartGame and lowered by one each
        /// second in RunTime.
        /// </summary>
        float _timer = 0;
        Text _txtTimer;
        GameObject _imgTimer;
        /// <summary>
        /// Holds the 1-based Id of the picked item in minigame 1 and the 0-based coin index in
        /// minigame 2; SetMultiplier_Minigame2 reads it as 0, 1 or 2.
        /// </summary>
        int _choseItem;

        /// <summary>
        /// Turn index where turn _totalTurn - 1 is minigame 2 and earlier turns are minigame 1;
        /// real play copies it from each reply, trial play counts it locally from 0.
        /// </summary>
        int _currentTurn;
        int _totalTurn;

        // Mini game 2
        int _multi0;
        int _multi1;
        int _multi2;
        Text _txtMultiplier0;
        Text _txtMultiplier1;
        Text _txtMultiplier2;
        Button _btnCoin0;
        Button _btnCoin1;
        Button _btnCoin2;
        GameObject _coinEffect0;
        GameObject _coinEffect1;
        GameObject _coinEffect2;

        GameObject _panelResult;
        Text _txtResult;
        Button _btnClose;
        Button _btnLobby;

        /// <summary>
        /// Decides how the next result is applied: PlayOne after a manual pick (also the default
        /// value), PlayAll while the auto-spin countdown runs; any other value makes
        /// CheckResultBonusGame refill the trial prize list.
        /// </summary>
        enum BonusType
        {
            PlayOne,
            PlayAll,
            PlayMultiSlot,
        }
        BonusType _bonusType;

        Color _colorTextDefault = new Color(0, 0, 0);
        Color _colorTextChosed = new Color(255.0f / 255.0f, 30.0f / 255.0f, 30.0f / 255.0f);
        /// <summary>
        /// Trial prizes indexed by _currentTurn, copied from BonusItemsData in StartGame.
        /// </summary>
        List<long> _listPrizeTrial = new List<long>();
        /// <summary>
        /// True while minigame 1 is on screen; a PlayOne result is applied as an item pick when
        /// true and as the coin reveal when false.
        /// </summary>
        bool _isPlayMinigame1;

        private static BonusManager _instance;
        /// <summary>
        /// Falls back to a scene search when no instance has registered itself yet, for example
        /// when accessed before any Awake has run.
        /// </summary>
        public static BonusManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<BonusManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The first instance to wake claims the static slot; any later copy destroys its whole
        /// GameObject so only one manager remains.
        /// </summary>
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else if (this != _instance)
            {
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Runs on every deactivation, including the last step of StopBonusgame, so the Bocap
        /// animation does not keep playing on a hidden panel.
        /// </summary>
        void OnDisable()
        {
            ResetAnimBocap();
        }

        /// <summary>
        /// Every lookup uses a fixed child path; a renamed or missing child makes FindChild return
        /// null and the chained .gameObject or GetComponent call throw.
        /// </summary>
        void Init()
        {
            _panelMinigame1 = transform.FindChild("PanelMinigame_1").gameObject;
            _panelMinigame2 = transform.FindChild("PanelMinigame_2").gameObject;

            // Mini game 1
            _objBocap = _panelMinigame1.transform.FindChild("Bocap").gameObject;
            _animBocap = _objBocap.GetComponent<AnimationControl>();
            _panelAttackPoints = _panelMinigame1.transform.FindChild("AttackPoints").gameObject;
            for (int i = 0; i < 12; i++) // 12 item bonus
            {
                // Components are added at runtime, so Init must run only once or items would get
                // duplicate components and listeners; StartGame guards this with the
                // _panelMinigame1 null check.
                _listBonusObject[i] = _panelAttackPoints.transform.FindChild("Btn" + (i + 1)).gameObject.AddComponent<BonusObject>(); // Add script 
                _listBonusObject[i].GetComponent<BonusObject>().Init();
                _listBonusObject[i].Id = i + 1;
            }
            _txtHitPrize = _panelMinigame1.transform.FindChild("TxtHitPrize").GetComponent<Text>();
            _txtAwardedPrize = _panelMinigame1.transform.FindChild("TxtAward/TxtAwardPrize").GetComponent<TextNumberHelper>();
            _imgTimer = _panelMinigame1.transform.FindChild("ImgTimer").gameObject;
            _txtTimer = _imgTimer.transform.FindChild("TxtTimer").GetComponent<Text>();

            // Mini game 2
            _txtMini2Prize = _panelMinigame2.transform.FindChild("TxtAwarded").GetComponent<Text>();
            _panelMini2Content = _panelMinigame2.transform.FindChild("PanelContent").gameObject;
            _btnCoin0 = _panelMini2Content.transform.FindChild("BtnItem_0").GetComponent<Button>();
            _btnCoin1 = _panelMini2Content.transform.FindChild("BtnItem_1").GetComponent<Button>();
            _btnCoin2 = _panelMini2Content.transform.FindChild("BtnItem_2").GetComponent<Button>();
            _txtMultiplier0 = _panelMini2Content.transform.FindChild("TxtMultiplier_0").GetComponent<Text>();
            _txtMultiplier1 = _panelMini2Content.transform.FindChild("TxtMultiplier_1").GetComponent<Text>();
            _txtMultiplier2 = _panelMini2Content.transform.FindChild("TxtMultiplier_2").GetComponent<Text>();
            _coinEffect0 = _panelMini2Content.transform.FindChild("Flame0").gameObject;
            _coinEffect1 = _panelMini2Content.transform.FindChild("Flame1").gameObject;
            _coinEffect2 = _panelMini2Content.transform.FindChild("Flame2").gameObject;

            // Result
            _panelResult = transform.FindChild("PanelResult").gameObject;
            _txtResult = _panelResult.transform.FindChild("TxtResultValue").GetComponent<Text>();
            _btnClose = _panelResult.transform.FindChild("BtnClose").GetComponent<Button>();
            _btnLobby = transform.FindChild("BtnLobby").GetComponent<Button>();


            // Each coin listener captures its own index, so one handler serves all three coins.
            _btnCoin0.onClick.AddListener(delegate { Minigame_2_ChoseItem(0); });
            _btnCoin1.onClick.AddListener(delegate { Minigame_2_ChoseItem(1); });
            _btnCoin2.onClick.AddListener(delegate { Minigame_2_ChoseItem(2); });

            for (int i = 0; i < 12; i++) // 12 item bonus
            {
                // All twelve items share one parameterless handler; ChoseBonusItem works out which
                // item was clicked through the event system.
                _listBonusObject[i].GetComponent<Button>().onClick.AddListener(ChoseBonusItem);
            }

            _btnClose.onClick.AddListener(StopBonusgame);
            _btnLobby.onClick.AddListener(ReturnLobby);
        }

        /// <summary>
        /// Re-arms the buttons and coins on every start, since a finished round leaves them
        /// disabled or hidden.
        /// </summary>
        public void StartGame()
        {
            this.gameObject.SetActive(true);

            if (_panelMinigame1 == null)
            {
                Init();
            }

            StartCoroutine(BoCapJumpUp());           // Bo cap nhảy lên

            Enable_All_Bonus_Button();

            _btnCoin0.gameObject.SetActive(true);
            _btnCoin1.gameObject.SetActive(true);
            _btnCoin2.gameObject.SetActive(true);
            _btnCoin0.GetComponent<Button>().interactable = true;
            _btnCoin1.GetComponent<Button>().interactable = true;
            _btnCoin2.GetComponent<Button>().interactable = true;

            SoundManager.Instance.Sound_Bonus_StartMini1.Play();

            // Game real: Lay thong tin tu Gameplayer
            _bonusData = SlotManager<OlympiaManager>.Instance.GamePlayer.BonusGame;
            _awardedPrizeValue = _bonusData.AwardedPrizeValue;
            _txtAwardedPrize.StartIncreaseTo( _awardedPrizeValue );
            _totalTurn = _bonusData.TotalTurn;
            _currentTurn = _bonusData.CurrentTurn;
            // Only the last entry matters here; for a list of three entries, lastIndex is 3 and
            // entry 2 supplies the final prize and multiplier.
            if (_bonusData.BonusItemsData != null)
            {
                int lastIndex = _bonusData.BonusItemsData.Count;
                _finalAwardedPrizeValue = _bonusData.BonusItemsData[lastIndex - 1].PrizeValue;
                _multiplier = _bonusData.BonusItemsData[lastIndex - 1].Multiplier;
            }

            // Game trial
            _listPrizeTrial.Clear();
            // Trial play copies every prize and restarts turn counting from 0, so the first
            // CheckResultTrial reads _listPrizeTrial[0].
            if (!MenuManager.IsPlayReal)  // Chơi thử
            {
                for (int i = 0; i < _bonusData.BonusItemsData.Count - 0; i++)
                {
                    _listPrizeTrial.Add(_bonusData.BonusItemsData[i].PrizeValue);
                }
                _currentTurn = 0;
            }

            _imgTimer.SetActive(false);

            // Play-all is offered only at the start of a round; picking an item before the
            // countdown ends sets PlayOne, which ends the loop in RunTime.
            if (SlotManager<OlympiaManager>.Instance.GamePlayer.AutoSpin && _currentTurn == 0)
            {
                _bonusType = BonusType.PlayAll;
                _timer = 16;
                _imgTimer.SetActive(true);
                StartCoroutine(RunTime());
            }

            // Minigame 2
            if (_currentTurn == (_totalTurn - 1))
            {
                _isPlayMinigame1 = false;
                if (_panelMinigame1 != null)
                {
                    _panelMinigame1.SetActive(false);
                }
                _panelMinigame2.SetActive(true);
                StartCoroutine(PlayMinigame_2(_bonusData.AwardedPrizeValue));
                SetMultiplier(_bonusData.BonusPrizeID);
            }
            else
            {
                _isPlayMinigame1 = true;
                AddItem();
            }


        }

        /// <summary>
        /// Returns the display to the minigame 1 layout for the next StartGame; the coins are
        /// restored by StartGame, not here.
        /// </summary>
        public void Reset()
        {
            _txtMultiplier0.text = string.Empty;
            _txtMultiplier1.text = string.Empty;
            _txtMultiplier2.text = string.Empty;
            _txtMultiplier0.color = _colorTextDefault;
            _txtMultiplier1.color = _colorTextDefault;
            _txtMultiplier2.color = _colorTextDefault;
            _txtMini2Prize.text = string.Empty;
            _txtAwardedPrize.SetToNull();
            _panelMinigame1.SetActive(true);
            _panelMinigame2.SetActive(false);
            _objBocap.SetActive(true);
        }

        void ResetBocap()
        {
            for (int i = 0; i < 12; i++)
            {
                _listBonusObject[i].Reset();
            }
        }

        /// <summary>
        /// Hides Bocap for 0.1 s, shows it, waits 0.15 s, plays JumpUp for 1 s and returns to
        /// Normal, about 1.25 s in all.
        /// </summary>
        IEnumerator BoCapJumpUp()
        {
            _objBocap.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            _objBocap.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            _animBocap.Play("JumpUp");
            yield return new WaitForSeconds(1);
            _animBocap.Play("Normal");
        }

        IEnumerator BocapHitted()
        {
            _animBocap.Play("Hitted");
            yield return new WaitForSeconds(0.5f);
            _animBocap.Play("Normal");
        }

        /// <summary>
        /// Attack plays after 1 s and Hide after 2 s; PlayMinigame_2 waits 3.5 s after starting
        /// this, so the panel switch comes about 1.5 s after Hide.
        /// </summary>
        IEnumerator BocapAttackAndHide()
        {
            yield return new WaitForSeconds(1);
            _animBocap.Play("Attack");
            SoundManager.Instance.Sound_Bonus_Hit.Play();

            yield return new WaitForSeconds(1);
            _animBocap.Play("Hide");
            SoundManager.Instance.Sound_Bonus_StartMini1.Play();
        }

        void ResetAnimBocap()
        {
            _animBocap.Stop();
        }

        public void AddItem()
        {
            ResetBocap();
        }

        /// <summary>
        /// Handles a tap on a minigame 1 item and hands the result to the real or trial path.
        /// </summary>
        public void ChoseBonusItem()
        {
            // The listener gets no argument, so the clicked item is taken from the event system's
            // selected object; a selection without a BonusObject is ignored.
            GameObject obj = SlotManager<OlympiaManager>.Instance.EventSys.currentSelectedGameObject;
            BonusObject bonusObject = obj.GetComponent<BonusObject>();
            if (bonusObject == null)
            {
                return;
            }

            _choseItem = bonusObject.Id;

            // Locks every item at once; SetText unlocks them after about 1 s for a positive prize,
            // otherwise the 3-second timer started here does.
            Disable_All_Bonus_Button();
            // Switching to PlayOne also stops a running play-all countdown.
            _bonusType = BonusType.PlayOne;
            _imgTimer.SetActive(false);

            if (MenuManager.IsPlayReal)
            {
                PlayBonusOneStep();
            }
            else if (!MenuManager.IsPlayReal || _bonusType == BonusType.PlayMultiSlot)
            {
                CheckResultTrial();
            }

            StartCoroutine(BocapHitted());
            StartCoroutine(bonusObject.OpenEffect());
            SoundManager.Instance.Sound_Bonus_Hit.Play();

            // The last block runs only when all twelve items report IsOpen; then, if the stored
            // turn is before the last one, only the clicked item is reset.
            foreach (var item in _listBonusObject)     // Check hết các item chưa mở thì trả lại
            {
                if (!item.IsOpen)
                {
                    return;
                }
            }

            if (_bonusData.CurrentTurn < _bonusData.TotalTurn - 1)
            {
                bonusObject.Reset();
            }
        }

        public void CheckResultBonusGame(BonusGameData bonusData)
        {
            // Unity's object bool check: false when there is no MultiSlotManager or it has been
            // destroyed.
            if (MultiSlotManager.Instance)
            {
                BSingleton<MultiSlotManager>.Instance.OlympiaData.BonusGame = bonusData;
            }
            _bonusData = bonusData;

            if (_bonusType == BonusType.PlayOne)
            {
                if (_isPlayMinigame1)
                {
                    _prizeValue = bonusData.PrizeValue;
                    _awardedPrizeValue += _prizeValue;
                    _currentTurn = bonusData.CurrentTurn;

                    // Example with _totalTurn 5: a reply with CurrentTurn 3 shows "+prize" and
                    // keeps minigame 1 going; CurrentTurn 4 ends minigame 1 and starts minigame 2.
                    if (_currentTurn < (_totalTurn - 1))
                    {
                        StartCoroutine(SetText(_prizeValue));
                    }
                    else
                    {
                        _isPlayMinigame1 = false;
                        Disable_All_Bonus_Button();
                        // Any negative value shows the end text instead of a prize and skips
                        // SetText's early unlock.
                        StartCoroutine(SetText(-99));
                        ResetBocap();
                        SetMultiplier(bonusData.BonusPrizeID);
                        StartCoroutine(PlayMinigame_2(_awardedPrizeValue));
                    }
                }
                else if (!_isPlayMinigame1)
                {
                    SetMultiplier_Minigame2();
                }
            }
            else if (_bonusType == BonusType.PlayAll)
            {
                StartCoroutine(CheckResultPlayAll());
            }
            else
            {
                // Any type other than PlayOne or PlayAll refills the trial prizes from the reply
                // and restarts turns at 0.
                for (int i = 0; i < bonusData.BonusItemsData.Count - 0; i++)
                {
                    _listPrizeTrial.Add(bonusData.BonusItemsData[i].PrizeValue);
                }
                _currentTurn = 0;
            }
        }

        void CheckResultTrial()
        {
            if (_bonusType == BonusType.PlayOne)
            {
                if (_isPlayMinigame1)
                {
                    // Prizes are stored as long but cut to int here.
                    _prizeValue = (int)_listPrizeTrial[_currentTurn];
                    _awardedPrizeValue += _prizeValue;
                    // Example with _totalTurn 5: picks read indexes 0 to 3, and after the fourth
                    // pick _currentTurn is 4, which equals _totalTurn - 1 and switches to minigame
                    // 2.
                    _currentTurn++;

                    if (_currentTurn < (_totalTurn - 1))
                    {
                        StartCoroutine(SetText(_prizeValue));
                    }
                    else
                    {
                        _isPlayMinigame1 = false;
                        Disable_All_Bonus_Button();
                        StartCoroutine(SetText(-99));
                        ResetBocap();
                        // Trial play passes the multiplier itself as the prize id; under the trial
                        // mapping, multiplier 4 selects {2, 3, 4} and 5 selects {3, 4, 5}, so the
                        // multiplier always appears among the offered values.
                        SetMultiplier(_multiplier);
                        StartCoroutine(PlayMinigame_2(_awardedPrizeValue));
                    }
                }
                else if (!_isPlayMinigame1)
                {
                    SetMultiplier_Minigame2();
                }
            }
            else if (_bonusType == BonusType.PlayAll)
            {
                StartCoroutine(CheckResultPlayAll());
            }
        }


        /// <summary>
        /// Uses the stored data's turn rather than _currentTurn and asks the hub for the next turn
        /// number; does nothing once CurrentTurn has reached TotalTurn.
        /// </summary>
        public void PlayBonusOneStep()
        {
            if (_bonusData.CurrentTurn == _bonusData.TotalTurn)
            {
                return;
            }
            SlotManager<OlympiaManager>.Instance.Hub.PlayBonusGame(_bonusData.CurrentTurn + 1);
        }

        /// <summary>
        /// Handle to the pending re-enable, so a new lock restarts the 3-second delay instead of
        /// stacking a second timer.
        /// </summary>
        Coroutine _EnableBonusButton;
        public void Disable_All_Bonus_Button()
        {
            if (_EnableBonusButton != null)
            {
                StopCoroutine(_EnableBonusButton);
                _EnableBonusButton = null;
            }

            for (int i = 0; i < 12; i++)
            {
                _listBonusObject[i].GetComponent<Button>().interactable = false;
            }

            _EnableBonusButton = StartCoroutine(EnableBonusButton());

        }

        IEnumerator EnableBonusButton()
        {
            yield return new WaitForSeconds(3);
            Enable_All_Bonus_Button();
        }

        public void Enable_All_Bonus_Button()
        {
            for (int i = 0; i < 12; i++)
            {
                _listBonusObject[i].GetComponent<Button>().interactable = true;
            }
        }

        /// <summary>
        /// Moves the label to y 0 over 1 s, waits 1 s, clears it and sends it back to y -220, then
        /// counts the total display up to _awardedPrizeValue.
        /// </summary>
        public IEnumerator SetText(int prize)
        {
            if (prize < 0)
            {
                _txtHitPrize.text = "Kết thúc";
            }
            else
            {
                _txtHitPrize.text = "+" + Utils.NumberGroup(prize);
            }

            _txtHitPrize.transform.DOLocalMoveY(0, 1);
            yield return new WaitForSeconds(1);

            _txtHitPrize.text = string.Empty;
            _txtHitPrize.transform.DOLocalMoveY(-220, 1);

            // A zero or negative prize leaves unlocking to the 3-second timer from
            // Disable_All_Bonus_Button.
            if (prize > 0)
            {
                Enable_All_Bonus_Button();
            }

            _txtAwardedPrize.StartIncreaseTo(_awardedPrizeValue);
        }

        /// <summary>
        /// Requests every remaining turn in one hub call.
        /// </summary>
        public void PlayBonusAll()
        {
            SlotManager<OlympiaManager>.Instance.Hub.PlayBonusGameAll();
        }

        /// <summary>
        /// The popup runs alongside; its text appears about 1.2 s in, and the round closes at 3 s.
        /// </summary>
        IEnumerator CheckResultPlayAll()
        {
            StartCoroutine(ShowPopUpResultAll());

            yield return new WaitForSeconds(3);
            StopBonusgame();
        }

        /// <summary>
        /// Plays the Bocap attack, shows minigame 2 after 3.5 s and hides minigame 1 0.3 s later,
        /// so the two panels overlap briefly.
        /// </summary>
        public IEnumerator PlayMinigame_2(long awarded)
        {
            StartCoroutine(BocapAttackAndHide());
            yield return new WaitForSeconds(3.5f);        //3.5s sau mới vào minigame 2
            _panelMinigame2.SetActive(true);

            yield return new WaitForSeconds(0.3f);
            _panelMinigame1.SetActive(false);

            // Integer division: final 600 with multiplier 3 gives 200, so the prize label shows
            // only when awarded is 200; otherwise it stays blank.
            if (awarded == _finalAwardedPrizeValue / _multiplier)
            {
                _txtMini2Prize.text = Utils.NumberGroup(awarded.ToString());
            }
            else
            {
                _txtMini2Prize.text = string.Empty;
            }

            SoundManager.Instance.Sound_Bonus_StartMini2.Play();
        }

        /// <summary>
        /// Real play sends turn 0 to the hub for the coin pick; trial play calls CheckResultTrial,
        /// which reaches the coin reveal because _isPlayMinigame1 is false by then.
        /// </summary>
        public void Minigame_2_ChoseItem(int itemId)
        {
            _choseItem = itemId;
            if (MenuManager.IsPlayReal)
            {
                SlotManager<OlympiaManager>.Instance.Hub.PlayBonusGame(0);
            }
            else
            {
                CheckResultTrial();
            }
        }

        /// <summary>
        /// Real play maps ids 28, 29 and 30 to {3,4,5}, {2,3,4} and {1,2,3}; trial play maps 1–2,
        /// 3–4 and 5 to {1,2,3}, {2,3,4} and {3,4,5}. Any other id leaves the previous values
        /// unchanged.
        /// </summary>
        private void SetMultiplier(int prizeId)
        {
            if (MenuManager.IsPlayReal)
            {
                if (prizeId == 28)
                {
                    _multi0 = 3;
                    _multi1 = 4;
                    _multi2 = 5;
                }
                else if (prizeId == 29)
                {
                    _multi0 = 2;
                    _multi1 = 3;
                    _multi2 = 4;
                }
                else if (prizeId == 30)
                {
                    _multi0 = 1;
                    _multi1 = 2;
                    _multi2 = 3;
                }
            }
            else
            {
                if (prizeId == 1 || prizeId == 2)
                {
                    _multi0 = 1;
                    _multi1 = 2;
                    _multi2 = 3;
                }
                else if (prizeId == 3 || prizeId == 4)
                {
                    _multi0 = 2;
                    _multi1 = 3;
                    _multi2 = 4;
                }
                else if (prizeId == 5)
                {
                    _multi0 = 3;
                    _multi1 = 4;
                    _multi2 = 5;
                }
            }
        }

        /// <summary>
        /// After 1 s hides all three flame effects and the given coin; the two calls per reveal
        /// hide the flames twice, with the same result.
        /// </summary>
        IEnumerator HideCoin(GameObject obj)
        {
            yield return new WaitForSeconds(1);
            _coinEffect0.SetActive(false);
            _coinEffect1.SetActive(false);
            _coinEffect2.SetActive(false);
            obj.SetActive(false);
        }

        /// <summary>
        /// Example: offered {2, 3, 4}, multiplier 3, coin 1 picked: TxtMultiplier_1 shows "X3" in
        /// red while coins 0 and 2 show "X2" and "X4". If _multiplier matches none of the three,
        /// the unpicked texts keep their earlier values.
        /// </summary>
        private void SetMultiplier_Minigame2()
        {
            if (_multiplier != 0)
            {
                SoundManager.Instance.Sound_Bonus_ClickItemMini2.Play();
                if (_choseItem == 0)
                {
                    if (_multiplier == _multi0)
                    {
                        _txtMultiplier1.text = "X" + _multi1;
                        _txtMultiplier2.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi1)
                    {
                        _txtMultiplier1.text = "X" + _multi0;
                        _txtMultiplier2.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi2)
                    {
                        _txtMultiplier1.text = "X" + _multi0;
                        _txtMultiplier2.text = "X" + _multi1;
                    }

                    _coinEffect0.SetActive(true);
                    _btnCoin0.gameObject.SetActive(false);
                    _txtMultiplier0.text = "X" + _multiplier;
                    _txtMultiplier0.color = _colorTextChosed;
                    StartCoroutine(HideCoin(_btnCoin1.gameObject));
                    StartCoroutine(HideCoin(_btnCoin2.gameObject));
                }
                else if (_choseItem == 1)
                {
                    if (_multiplier == _multi0)
                    {
                        _txtMultiplier0.text = "X" + _multi1;
                        _txtMultiplier2.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi1)
                    {
                        _txtMultiplier0.text = "X" + _multi0;
                        _txtMultiplier2.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi2)
                    {
                        _txtMultiplier0.text = "X" + _multi0;
                        _txtMultiplier2.text = "X" + _multi1;
                    }

                    _coinEffect1.SetActive(true);
                    _btnCoin1.gameObject.SetActive(false);
                    _txtMultiplier1.text = "X" + _multiplier;
                    _txtMultiplier1.color = _colorTextChosed;
                    StartCoroutine(HideCoin(_btnCoin0.gameObject));
                    StartCoroutine(HideCoin(_btnCoin2.gameObject));
                }
                else if (_choseItem == 2)
                {
                    if (_multiplier == _multi0)
                    {
                        _txtMultiplier0.text = "X" + _multi1;
                        _txtMultiplier1.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi1)
                    {
                        _txtMultiplier1.text = "X" + _multi0;
                        _txtMultiplier0.text = "X" + _multi2;
                    }
                    else if (_multiplier == _multi2)
                    {
                        _txtMultiplier0.text = "X" + _multi0;
                        _txtMultiplier1.text = "X" + _multi1;
                    }

                    _coinEffect2.SetActive(true);
                    _btnCoin2.gameObject.SetActive(false);
                    _txtMultiplier2.text = "X" + _multiplier;
                    _txtMultiplier2.color = _colorTextChosed;
                    StartCoroutine(HideCoin(_btnCoin1.gameObject));
                    StartCoroutine(HideCoin(_btnCoin0.gameObject));
                }

                // Locks the coins so a second tap cannot start another reveal.
                _btnCoin0.GetComponent<Button>().interactable = false;
                _btnCoin1.GetComponent<Button>().interactable = false;
                _btnCoin2.GetComponent<Button>().interactable = false;
                StartCoroutine(ShowPopUpResult());
            }
        }

        /// <summary>
        /// Outside auto-server mode, opens the result panel after 2 s and writes the breakdown; in
        /// both modes the header balance counts up by the win.
        /// </summary>
        IEnumerator ShowPopUpResult()
        {
            ResetAnimBocap();

            if (!SlotManager<OlympiaManager>.Instance.View.IsAutoServer)
            {
                yield return new WaitForSeconds(2);

                _panelResult.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                // Example: final 600 with multiplier 3 reads "200 x 3 = 600".
                _txtResult.text = Utils.NumberGroup(_finalAwardedPrizeValue / _multiplier) + " x " + _multiplier + " = " + Utils.NumberGroup(_finalAwardedPrizeValue);

                long balance = SlotManager<OlympiaManager>.Instance.GamePlayer.Account.NormelorBalance;
                TopHeaderManager.Instance.TxtNormelorNumber.StartIncreaseTo(balance + _finalAwardedPrizeValue);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                long balance = SlotManager<OlympiaManager>.Instance.GamePlayer.Account.NormelorBalance;
                TopHeaderManager.Instance.TxtNormelorNumber.StartIncreaseTo(balance + _finalAwardedPrizeValue);
            }

            // Sharing is offered only in real play and only for wins of at least 500 times the
            // bet; a bet of 100 needs 50,000.
            if (_finalAwardedPrizeValue >= 500 * MenuManager.Instance.GetBetValue() && MenuManager.IsPlayReal)
            {
                StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook((int)ShareAwardType.Olympia, _finalAwardedPrizeValue));
            }
        }

        /// <summary>
        /// Play-all variant: shows only the final total, without the multiplier breakdown.
        /// </summary>
        IEnumerator ShowPopUpResultAll()
        {
            ResetAnimBocap();
            yield return new WaitForSeconds(1);

            _panelResult.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            _txtResult.text = Utils.NumberGroup(_finalAwardedPrizeValue.ToString());

            long balance = SlotManager<OlympiaManager>.Instance.GamePlayer.Account.NormelorBalance;
            TopHeaderManager.Instance.TxtNormelorNumber.StartIncreaseTo(balance + _finalAwardedPrizeValue);
        }

        /// <summary>
        /// Deactivation is the last step; Unity stops this object's coroutines when it is
        /// deactivated, which cancels any pending button re-enable, and OnDisable stops the Bocap
        /// animation.
        /// </summary>
        public void StopBonusgame()
        {
            SlotManager<OlympiaManager>.Instance.View.CanPlayBonus = false;
            SlotManager<OlympiaManager>.Instance.View.ViewBonus.Hide();
            SlotManager<OlympiaManager>.Instance.OnBonusGameEnd();
            _panelResult.SetActive(false);
            Reset();
            this.gameObject.SetActive(false);
        }

        private void ReturnLobby()
        {
            MenuManager.Instance.ReturnLobbyConfirm();
        }

        /// <summary>
        /// Trace from 16: the first pass shows "15s", and each pass then waits 1 s; the pass that
        /// reaches 0 shows "0s" and calls PlayBonusAll about 15 s after the start. A switch to
        /// PlayOne ends the loop and hides the timer.
        /// </summary>
        IEnumerator RunTime()
        {
            while (_bonusType == BonusType.PlayAll)
            {
                _imgTimer.SetActive(true);
                if (_timer >= 1)
                {
                    _timer--;
                    _txtTimer.text = (int)_timer + "s";
                }
                if (_timer == 0)
                {
                    PlayBonusAll();
                    break;
                }

                yield return new WaitForSeconds(1);
            }

            if (_bonusType == BonusType.PlayOne)
            {
                _imgTimer.SetActive(false);
            }
        }
    }
}

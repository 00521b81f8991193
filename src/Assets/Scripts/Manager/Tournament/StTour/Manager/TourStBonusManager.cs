/*
 * Runs a two-stage bonus round. In stage one the player hits one of twelve targets per turn, and
 * each server reply adds that step's prize, until a step with zero prize switches to stage two,
 * where one of three coins reveals a multiplier. StartGame reads stored spin data, sums the prizes
 * already won and resumes at the saved step. Picks send step or play-all requests through the hub,
 * and CheckResultBonusGame routes each reply by bonus type and stage. Shared fields such as
 * _currentTurn, _awardedPrizeValue and the multiplier values carry state between request and
 * reply, while coroutines time the animations, button unlocks, countdown and result popups.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using Normelor;
using Assets.Scripts.Model.Tournament.SamTruyenTour;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    /// <summary>
    /// Singleton component for the bonus round. Every UI field is cached by Init on the first
    /// StartGame, so the other methods rely on StartGame having run first.
    /// </summary>
    public class TourStBonusManager : BSingleton<TourStBonusManager>
    {
        /// <summary>
        /// Distinguishes picking targets one at a time from the single auto-play request that
        /// resolves the whole round; CheckResultBonusGame branches on it.
        /// </summary>
        private enum BonusType
        {
            PlayOne = 0,
            PlayAll = 1
        }

        GameObject _panelMinigame1;
        GameObject _panelMinigame2;

        GameObject _objBocap;
        AnimationControl _animBocap;

        GameObject _panelAttackPoints;
        GameObject _panelMini2Content;

        int _prizeValue;
        /// <summary>
        /// _awardedPrizeValue accumulates the stage-one total shown by the counter;
        /// _finalAwardedPrizeValue is the server's stage-two prize with the multiplier already
        /// applied, which ShowPopUpResult divides back for display.
        /// </summary>
        long _awardedPrizeValue, _finalAwardedPrizeValue;
        int _multiplier;

        TextNumberHelper _txtAwardedPrize;
        Text _txtHitPrize;

        Text _txtMini2Prize;

        /// <summary>
        /// Twelve target buttons filled in Init from children named Btn1 to Btn12, with Id holding
        /// the one-based index.
        /// </summary>
        BonusObject[] _listBonusObject = new BonusObject[12];
        /// <summary>
        /// Latest spin data, replaced by each server reply so that BonusData and BonusStep always
        /// reflect the newest state.
        /// </summary>
        StSpinData _bonusData;

        /// <summary>
        /// Seconds left before auto play fires; RunTime counts it down only while the type is
        /// PlayAll.
        /// </summary>
        float _timer = 0;
        Text _txtTimer;
        GameObject _imgTimer;

        BonusType _bonusType;

        /// <summary>
        /// _currentTurn mirrors the server's BonusStep, the number of completed steps: requests
        /// send _currentTurn + 1, and BonusData[_currentTurn - 1] is the last completed step.
        /// </summary>
        int _choseItem, _currentTurn, _totalTurn;

        /// <summary>
        /// The three possible stage-two multipliers, set by SetMultiplier from the item id before
        /// the coins are shown.
        /// </summary>
        int _multi0, _multi1, _multi2;

        readonly Color _colorTextDefault = new Color(0, 0, 0);
        /// <summary>
        /// Components are divided by 255 because Color takes values from 0 to 1; the result is the
        /// red used for the picked coin's multiplier.
        /// </summary>
        readonly Color _colorTextChosed = new Color(255 /255f, 30 / 255f, 30 / 255f);

        /// <summary>
        /// True while stage one is active; CheckResultBonusGame uses it to tell a target reply from
        /// a coin reply.
        /// </summary>
        bool _isPlayMinigame1;

        //Minigame 2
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
        Button _btnAutoPlay;

        /// <summary>
        /// Lets PlayBonusAll send its request at most once per StartGame, whether it is triggered
        /// by the button or by the timer.
        /// </summary>
        bool _isPlayedAll = false;

        /// <summary>
        /// Handle to the pending re-enable coroutine, kept so that a new lock can cancel it and an
        /// older timer cannot unlock the targets early.
        /// </summary>
        Coroutine _EnableBonusButton = null;

        /// <summary>
        /// Stops the character animation whenever the object is hidden, including by StopBonusgame.
        /// </summary>
        private void OnDisable()
        {
            ResetAnimBocap();
        }

        /// <summary>
        /// Looks up every child by path; a missing name makes the chained .gameObject or
        /// GetComponent call throw here, so the hierarchy names must match these strings. Listeners
        /// are added only here, which is why StartGame calls Init only while the panel field is
        /// still null.
        /// </summary>
        void Init()
        {
            _panelMinigame1 = transform.FindChild("PanelMinigame_1").gameObject;
            _panelMinigame2 = transform.FindChild("PanelMinigame_2").gameObject;
            _objBocap = _panelMinigame1.transform.FindChild("Bocap").gameObject;
            _animBocap = _objBocap.GetComponent<AnimationControl>();

            _panelAttackPoints = _panelMinigame1.transform.FindChild("AttackPoints").gameObject;

            for (int i = 0; i < 12; i++)
            {
                // AddComponent attaches a new BonusObject to each button, so running Init again on
                // the same hierarchy would add a second one.
                _listBonusObject[i] = _panelAttackPoints.transform.FindChild("Btn" + (i + 1)).gameObject.AddComponent<BonusObject>();
                _listBonusObject[i].GetComponent<BonusObject>().Init();
                _listBonusObject[i].Id = i + 1;
            }

            _txtHitPrize = _panelMinigame1.transform.FindChild("TxtHitPrize").GetComponent<Text>();
            _txtAwardedPrize = _panelMinigame1.transform.FindChild("TxtAward/TxtAwardPrize").GetComponent<TextNumberHelper>();

            _imgTimer = _panelMinigame1.transform.FindChild("ImgTimer").gameObject;
            _txtTimer = _imgTimer.transform.FindChild("TxtTimer").GetComponent<Text>();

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

            _panelResult = transform.FindChild("PanelResult").gameObject;
            _txtResult = _panelResult.transform.FindChild("TxtResultValue").GetComponent<Text>();
            _btnClose = _panelResult.transform.FindChild("BtnClose").GetComponent<Button>();

            _btnLobby = transform.FindChild("BtnLobby").GetComponent<Button>();

            _btnAutoPlay = _panelMinigame1.transform.FindChild("BtnAuto").GetComponent<Button>();
            _btnAutoPlay.onClick.AddListener(PlayBonusAll);
            _btnAutoPlay.gameObject.SetActive(false);

            // Each lambda captures a literal index, so each coin reports 0, 1 or 2 to
            // Minigame_2_ChoseItem.
            _btnCoin0.onClick.AddListener(() => { Minigame_2_ChoseItem(0); });
            _btnCoin1.onClick.AddListener(() => { Minigame_2_ChoseItem(1); });
            _btnCoin2.onClick.AddListener(() => { Minigame_2_ChoseItem(2); });

            for (int i = 0; i < 12; i++)
            {
                // All twelve targets share one handler; ChoseBonusItem finds the clicked one
                // through the event system's selected object.
                _listBonusObject[i].GetComponent<Button>().onClick.AddListener(ChoseBonusItem);
            }

            _btnClose.onClick.AddListener(StopBonusgame);
            _btnLobby.onClick.AddListener(ReturnLobby);
        }

        /// <summary>
        /// Entry point for a bonus round; it restores progress from the player's stored spin data
        /// instead of assuming a fresh start.
        /// </summary>
        public void StartGame()
        {
            gameObject.SetActive(true);
            if (_panelMinigame1 == null)
            {
                Init();
            }

            StartCoroutine(BoCapJumpUp());

            Enable_All_Bonus_Button();

            _isPlayedAll = false;

            _btnCoin0.gameObject.SetActive(true);
            _btnCoin1.gameObject.SetActive(true);
            _btnCoin2.gameObject.SetActive(true);

            _btnCoin0.GetComponent<Button>().interactable = true;
            _btnCoin1.GetComponent<Button>().interactable = true;
            _btnCoin2.GetComponent<Button>().interactable = true;

            SoundManager.Instance.Sound_Bonus_StartMini1.Play();

            _bonusData = SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData;
            _awardedPrizeValue = 0;

            // Sums the prizes of steps already played, so a resumed round shows its running total:
            // stored prizes of 500 and 300 make the counter rise to 800.
            foreach (var item in _bonusData.BonusData)
            {
                _awardedPrizeValue += item.BonusPrize;
            }
            _txtAwardedPrize.StartIncreaseTo(_awardedPrizeValue);

            _currentTurn = _bonusData.BonusStep;

            _imgTimer.SetActive(false);
            // Only a fresh round, with zero completed steps, offers auto play: the countdown
            // starts at 16 and the auto button appears, and RunTime calls PlayBonusAll at zero
            // unless a manual pick changes the type first.
            if (_currentTurn == 0)
            {
                _bonusType = BonusType.PlayAll;
                _timer = 16;
                _imgTimer.SetActive(true);
                StartCoroutine(RunTime());
                _btnAutoPlay.gameObject.SetActive(true);
            }

            // A last completed step with a zero prize means stage one already ended, so the round
            // resumes directly in stage two with the saved total; the Count check skips this
            // branch when there are no steps.
            if (_bonusData.BonusData.Count > 0 && _bonusData.BonusData[_currentTurn - 1].BonusPrize == 0)
            {
                _isPlayMinigame1 = false;
                if (_panelMinigame1 != null)
                {
                    _panelMinigame1.SetActive(false);
                }
                _panelMinigame2.SetActive(true);
                _txtMini2Prize.text = Utils.NumberGroup(_awardedPrizeValue);
            }
            else
            {
                _isPlayMinigame1 = true;
                AddItem();
            }
        }

        /// <summary>
        /// Clears the stage-two texts and colours and returns the panels to the stage-one layout;
        /// StopBonusgame calls it so that the next StartGame begins clean.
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
        /// Toggling the object off and on restarts its appearance; the entry clip then plays for
        /// one second before the idle clip.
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

        /// <summary>
        /// Hit reaction that returns to the idle clip after half a second.
        /// </summary>
        IEnumerator BocapHitted()
        {
            _animBocap.Play("Hitted");

            yield return new WaitForSeconds(0.5f);

            _animBocap.Play("Normal");
        }

        /// <summary>
        /// Played when stage one ends; its two seconds fit inside the 3.5 seconds PlayMinigame_2
        /// waits before showing stage two.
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

        /// <summary>
        /// Prepares stage one by resetting every target.
        /// </summary>
        public void AddItem()
        {
            ResetBocap();
        }


        /// <summary>
        /// Click handler for the targets: it hides auto play, records the target, locks all targets
        /// and sends one step request, whose reply arrives later through CheckResultBonusGame.
        /// </summary>
        public void ChoseBonusItem()
        {
            if (_btnAutoPlay.gameObject.activeInHierarchy)
            {
                _btnAutoPlay.gameObject.SetActive(false);
            }
            // The clicked button is read from the event system because one handler serves all
            // twelve targets; an object without BonusObject returns early, before anything is
            // locked or sent.
            GameObject g = SlotManager<TourSamTruyenManager>.Instance.EventSys.currentSelectedGameObject;

            BonusObject bo = g.GetComponent<BonusObject>();

            if (bo == null)
            {
                return;
            }

            _choseItem = bo.Id;

            Disable_All_Bonus_Button();

            // Setting PlayOne also ends the RunTime loop on its next tick, so the countdown cannot
            // fire auto play after a manual pick.
            _bonusType = BonusType.PlayOne;

            _imgTimer.SetActive(false);
            PlayBonusOneStep();

            StartCoroutine(BocapHitted());

            StartCoroutine(bo.OpenEffect());

            SoundManager.Instance.Sound_Bonus_Hit.Play();

            foreach (var item in _listBonusObject)
            {
                if (!item.IsOpen)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reply handler for both request kinds. In stage one it adds the prize of the step just
        /// played, and the updated BonusStep then shows whether that step paid or ended stage one.
        /// In stage two it reads the multiplier and the final prize and reveals the coins.
        /// </summary>
        public void CheckResultBonusGame(StResultBonus bonusData)
        {
            _bonusData = bonusData.ResultBonus.SpinData;

            if (_bonusType == BonusType.PlayOne)
            {
                if (_isPlayMinigame1)
                {
                    // Indexed with the turn before it is updated: if _currentTurn was 2, the
                    // request asked for step 3, whose entry is BonusData[2].
                    _awardedPrizeValue += (_bonusData.BonusData[(_currentTurn)].BonusPrize);

                    _currentTurn = _bonusData.BonusStep;

                    // A positive prize is shown and unlocks the targets through SetText; a zero
                    // prize ends stage one.
                    if (_bonusData.BonusData[_currentTurn - 1].BonusPrize > 0)
                    {
                        StartCoroutine(SetText((int)_bonusData.BonusData[_currentTurn - 1].BonusPrize));
                    }
                    else
                    {
                        _isPlayMinigame1 = false;
                        _currentTurn = _bonusData.BonusStep;
                        Disable_All_Bonus_Button();

                        // The negative value makes SetText show its fixed end label and skip its
                        // own unlock of the targets.
                        StartCoroutine(SetText(-99));
                        ResetBocap();

                        // ItemBonus selects the multiplier set before the coins become available.
                        SetMultiplier(_bonusData.ItemBonus);                        
                       
                        StartCoroutine(PlayMinigame_2(_bonusData));
                    }
                }
                else if (!_isPlayMinigame1)
                {

                    // _currentTurn is not advanced in stage two, so this reads the entry for the
                    // step just requested, the same index rule as in the stage-one branch.
                    _multiplier = (int)_bonusData.BonusData[_currentTurn].Multiplier;
                    _finalAwardedPrizeValue = _bonusData.BonusData[_currentTurn].BonusPrize;                  

                    SetMultiplier_Minigame2(bonusData);
                    Debug.Log("Status:" + bonusData.ResultBonus.Status);
                }
            }
            else if (_bonusType == BonusType.PlayAll)
            {
                StartCoroutine(CheckResultPlayAll(bonusData));
            }
        }

        /// <summary>
        /// After five seconds it stops auto spin if it is running, then shows a prompt with a timer
        /// argument of 20, whose first action opens the X2 game and whose second finishes the
        /// tournament through the hub.
        /// </summary>
        IEnumerator HideWhenFinishTour()
        {
            yield return new WaitForSeconds(5f);
            if (SlotManager<TourSamTruyenManager>.Instance.Views.spinView.IsAutoSpin)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.StopAutoSpin();
            }
            StartCoroutine(SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupNotifyQuit.ShowWithTimer("Bạn có muốn chơi game X2 lượt này?", () =>
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.ShowX2Game();
            }, () =>
            {
                SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour();
            }, 20));
        }
       
        /// <summary>
        /// The server numbers steps from one, so with two completed steps this requests step 3.
        /// </summary>
        public void PlayBonusOneStep()
        {           
            SlotManager<TourSamTruyenManager>.Instance.Hub.PlayBonus(_currentTurn + 1);
        }

        /// <summary>
        /// Locks every target, then EnableBonusButton unlocks them three seconds later; any pending
        /// handle is cancelled first, so repeated calls restart the three-second window instead of
        /// stacking timers.
        /// </summary>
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
        /// Floats the step prize up for one second, then clears the label and moves it back to -220
        /// for the next hit. Positive prizes unlock the targets at once, and the total counter
        /// animates to _awardedPrizeValue in every case.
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

            _txtHitPrize.transform.DOLocalMoveY(0, 1f);

            yield return new WaitForSeconds(1f);

            _txtHitPrize.text = string.Empty;
            _txtHitPrize.transform.DOLocalMoveY(-220, 1f);

            if (prize > 0)
            {
                Enable_All_Bonus_Button();
            }
            _txtAwardedPrize.StartIncreaseTo(_awardedPrizeValue);
        }

    
        /// <summary>
        /// Sends the single request that resolves all remaining steps; the flag makes later calls
        /// from the button or the timer do nothing.
        /// </summary>
        public void PlayBonusAll()
        {
            if (!_isPlayedAll)
            {
                _btnAutoPlay.gameObject.SetActive(false);
                _bonusType = BonusType.PlayAll;
                SlotManager<TourSamTruyenManager>.Instance.Hub.PlayBonusAll();
                _isPlayedAll = true;
            }
        }
            
        /// <summary>
        /// Shows the final popup, waits three seconds, closes the round if it is still shown, then
        /// writes the server's total score to the win label.
        /// </summary>
        public IEnumerator CheckResultPlayAll(StResultBonus result)
        {
            StartCoroutine(ShowPopUpResultAll(result.ResultBonus.SpinData));
            yield return new WaitForSeconds(3);

            if (gameObject.activeInHierarchy)
            {
                StopBonusgame();
            }

            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtWin.text = Utils.NumberGroup(result.ResultBonus.TotalScore);
        }

        /// <summary>
        /// Takes the multiplier of the last completed step, plays the attack and hide clips, and
        /// after 3.5 seconds shows stage two; stage one stays visible 0.3 seconds longer, so both
        /// panels are briefly shown together.
        /// </summary>
        public IEnumerator PlayMinigame_2(StSpinData awarded)
        {
            _multiplier = (int)awarded.BonusData[_currentTurn - 1].Multiplier;

            StartCoroutine(BocapAttackAndHide());

            yield return new WaitForSeconds(3.5f);

            _panelMinigame2.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            _panelMinigame1.SetActive(false);
            _txtMini2Prize.text = Utils.NumberGroup(_awardedPrizeValue);

            SoundManager.Instance.Sound_Bonus_StartMini2.Play();
        }

        /// <summary>
        /// Coin handler: it records which coin was picked and requests the next step, and the
        /// reply's multiplier decides what each coin shows.
        /// </summary>
        public void Minigame_2_ChoseItem(int itemId)
        {
            _choseItem = itemId;
            SlotManager<TourSamTruyenManager>.Instance.Hub.PlayBonus(_currentTurn + 1);
        }

        /// <summary>
        /// Maps the item id to three consecutive multipliers: 28 gives 3, 4, 5; 29 gives 2, 3, 4;
        /// 30 gives 1, 2, 3. Any other id keeps the previous values.
        /// </summary>
        void SetMultiplier(int prizeId)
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

        /// <summary>
        /// After one second, hides all three flame effects and the given unpicked coin; it runs
        /// once per unpicked coin, so the flames are simply hidden twice.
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
        /// The picked coin shows the awarded multiplier in red, and the other two coins show the
        /// remaining values of the set. For the set 2, 3, 4 with coin 1 picked and an award of 3,
        /// coin 1 shows X3, coin 0 shows X2 and coin 2 shows X4. A zero multiplier changes nothing.
        /// </summary>
        void SetMultiplier_Minigame2(StResultBonus bonusData)
        {
            Debug.Log("Multi:" + _multiplier);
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
                // All coins are locked after a pick, so stage two sends only one coin request.
                _btnCoin0.GetComponent<Button>().interactable = false;
                _btnCoin1.GetComponent<Button>().interactable = false;
                _btnCoin2.GetComponent<Button>().interactable = false;

                StartCoroutine(ShowPopUpResult(bonusData));
            }           
        }

        /// <summary>
        /// Waits two seconds, opens the result panel and writes base, multiplier and product: a
        /// final prize of 1200 with multiplier 3 shows 400 x 3 = 1200 in grouped form. The division
        /// is integer division on a long, so 1000 with multiplier 3 shows 333 as the base.
        /// </summary>
        IEnumerator ShowPopUpResult(StResultBonus bonusData)
        {
            ResetAnimBocap();
            yield return new WaitForSeconds(2f);
            _panelResult.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            _txtResult.text = Utils.NumberGroup(_finalAwardedPrizeValue / _multiplier) + " x " + _multiplier + " = " + Utils.NumberGroup(_finalAwardedPrizeValue);
            
            // During free spins the stage-two prize is also added to the running free-spin total.
            if (SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayFreeSpin)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.TotalFreeSpinPrize += _finalAwardedPrizeValue;
            }
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtWin.text = Utils.NumberGroup(bonusData.ResultBonus.TotalScore);
        }

        /// <summary>
        /// For auto play the last BonusData entry holds the whole result; the popup shows it, and
        /// during free spins it is added to the free-spin total.
        /// </summary>
        IEnumerator ShowPopUpResultAll(StSpinData data)
        {
            ResetAnimBocap();
            yield return new WaitForSeconds(1f);
            _panelResult.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            _txtResult.text = Utils.NumberGroup(data.BonusData[data.BonusData.Count - 1].BonusPrize);
            if (SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayFreeSpin)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.TotalFreeSpinPrize += data.BonusData[data.BonusData.Count - 1].BonusPrize;
            }
        }

        /// <summary>
        /// Ends the round: it closes the popup, resets the panels, hides the object and tells the
        /// views and the slot manager that the bonus is over. With zero balance and no free spins
        /// left, it either goes to the X2 game flow when CanPlayX2Game is set or finishes the
        /// tournament through the hub.
        /// </summary>
        public void StopBonusgame()
        {
            _panelResult.SetActive(false);
            Reset();
            // Hiding the object triggers OnDisable, which stops the character animation.
            gameObject.SetActive(false);
            SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayBonus = false;
            SlotManager<TourSamTruyenManager>.Instance.Views.bonusGameView.Hide();
            SlotManager<TourSamTruyenManager>.Instance.OnBonusGameEnd();
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Balance == 0 && !SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayFreeSpin)
            {                
                if (SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayX2Game)
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.HideWhenFinishTour();
                }
                else
                {
                    SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour();
                }          
            }
        }

        private void ReturnLobby()
        {
            TourStMenuManager.Instance.ReturnLobby();
        }

        /// <summary>
        /// Counts down once per second while the type is PlayAll. Starting from 16, the timer
        /// reaches 0 after sixteen ticks, sends the auto-play request and leaves the loop; a manual
        /// pick sets PlayOne instead, which ends the loop and hides the timer.
        /// </summary>
        IEnumerator RunTime()
        {
            while (_bonusType == BonusType.PlayAll)
            {
                yield return new WaitForSeconds(1);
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
            }

            if (_bonusType == BonusType.PlayOne)
            {
                _imgTimer.SetActive(false);
            }
        }
    }
}

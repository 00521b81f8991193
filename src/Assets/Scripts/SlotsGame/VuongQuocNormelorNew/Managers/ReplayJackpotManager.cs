/*
 * Replays a recorded jackpot result on a five-column slot panel. MapDataJackpot first clears
 * earlier state through Reset, then draws the stored 15-symbol grid with SetData, parses prizes
 * with ConvertPrize and draws the winning lines. SpinReplay runs a staged spin: IESpin swaps each
 * column from its primary object to its secondary object, and CheckStopSpin waits two seconds and
 * starts IEStopSpin. IEStopSpin swaps the columns back and calls SpinDone, which shows the totals,
 * the jackpot effect and the lines. _isSpinDone and the replay button's interactable flag stop a
 * second spin from starting before the first ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Normelor.Slot.VuongQuocNormelorNew;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SlotsGame.VuongQuocNormelorNew.Managers
{
    public class ReplayJackpotManager : BSingleton<ReplayJackpotManager>
    {
        public Button BtnReplay;
        public GameObject PanelSpin;
        public GameObject EffectJackpot;
        public int RoomId;
        public Text TxtNumJackpot;
        public Text TxtPrizeValue;
        private string _lineData;
        private string _slotData;
        private string _prizeData;
        private List<long> _prizeValues;
        private List<int> _linesWin;
        private IEnumerator _checkCoroutine;

        /// <summary>
        /// Init fills these with the five columns under PanelSpin/Collums. Reset and the spin
        /// coroutines read these arrays, so Init must have run before them.
        /// </summary>
        private readonly ReplaySpinColumnScript[] _column = new ReplaySpinColumnScript[5];
        private readonly GameObject[] _primaryObj = new GameObject[5];
        private readonly GameObject[] _secondaryObj = new GameObject[5];

        public List<Image> ListItem;
        public List<Sprite> ListSprites;
        public List<Sprite> ListSprites1;
        public List<Sprite> ListSprites2;
        public List<Sprite> ListSprites3;

        private int _numJackpot = 0;
        private bool _isSpinDone = false;
        private bool _isShowEffect = false;

        // Use this for initialization
        void Start()
        {
            Init();
        }


        public void Init()
        {
            for (int i = 0; i < 5; i++)
            {
                _column[i] = transform.FindChild("PanelSpin/Collums/PanelCollum" + (i + 1)).GetComponent<ReplaySpinColumnScript>();
                _primaryObj[i] = _column[i].transform.FindChild("PrimaryObject").gameObject;
                _secondaryObj[i] = _column[i].transform.FindChild("SecondaryObject").gameObject;
            }
        }

        /// <summary>
        /// Returns the panel to idle. _isSpinDone is set true so a later SpinReplay can run, the
        /// button is disabled and the panel hidden. Every column shows its primary object. It also
        /// gives _linesWin a fresh list, which ConvertPrize needs because it clears that list
        /// first.
        /// </summary>
        public void Reset()
        {
            _isSpinDone = true;
            _isShowEffect = false;
            _prizeValues = new List<long>();
            _linesWin = new List<int>();
            _lineData = string.Empty;
            _prizeData = string.Empty;
            _slotData = string.Empty;
            _numJackpot = 0;
            TxtNumJackpot.text = string.Empty;
            TxtPrizeValue.text = string.Empty;
            EffectJackpot.SetActive(false);
            BtnReplay.interactable = false;
            PanelSpin.SetActive(false);
            StopSpinImediate();
            ReplayDrawLine.Instance.HideAllLine();
        }

        /// <summary>
        /// A roomId of 0 stops after Reset, leaving the panel hidden and the replay button
        /// disabled. Any other id picks the sprite set, draws the grid and shows the winning lines
        /// after a zero-second wait.
        /// </summary>
        public void MapDataJackpot(string lineData, string prizeData, string slotData, int roomId)
        {
            Reset();
            _lineData = lineData;
            _prizeData = prizeData;
            _slotData = slotData;
            RoomId = roomId;
            if (roomId == 0)
                return;
            InitSlotItems(RoomId);
            PanelSpin.SetActive(true);
            _prizeValues = ConvertPrize(_prizeData);
            SetData();
            StartCoroutine(IeShowLine(0));
            BtnReplay.interactable = true;
            BtnReplay.onClick.AddListener(SpinReplay);
        }

        /// <summary>
        /// Reads the first 15 comma-separated values of _slotData. A value v shows ListSprites[v -
        /// 1], so symbols are numbered from 1; "3,1,..." gives the first image ListSprites[2]. An
        /// empty string returns before any image changes. A parse failure, or fewer than 15 values,
        /// lands in the catch, which shows a message and hides the panel.
        /// </summary>
        private void SetData()
        {
            InitSlotItems(RoomId);
            List<int> listValues = new List<int>();

            try
            {
                if (string.IsNullOrEmpty(_slotData))
                {
                    return;
                }
                for (int i = 0; i < 15; i++)
                {
                    listValues.Add(int.Parse(_slotData.Split(',')[i]));
                }
            }
            catch
            {
                BDontDestroySingleton<GameManager>.Instance.ShowMessage("Đã xảy ra lỗi, mời bạn thử lại", 3);
                PanelSpin.SetActive(false);
                return;
            }
            for (int i = 0; i < 15; i++)
            {
                ListItem[i].GetComponent<Image>().sprite = ListSprites[listValues[i] - 1];
            }
        }


        /// <summary>
        /// Ignored while a spin is running. Timeline: IESpin swaps one column every 0.2 s after a
        /// 0.2 s start, CheckStopSpin fires at 2 s, and IEStopSpin restores one column every 0.2 s.
        /// SpinDone therefore runs about 3 s after the click.
        /// </summary>
        public void SpinReplay()
        {
            if (!_isSpinDone)
            {
                return;
            }
            _isSpinDone = false;
            _isShowEffect = true;

            EffectJackpot.SetActive(false);
            BtnReplay.interactable = false;
            StartCoroutine(IESpin());
            _checkCoroutine = CheckStopSpin();
            StartCoroutine(_checkCoroutine);
            ReplayDrawLine.Instance.HideAllLine();
        }

        /// <summary>
        /// ConvertPrize runs again, so the jackpot count and line list come fresh from _prizeData.
        /// The total shown is the sum of every entry's prize, not only the jackpot lines.
        /// </summary>
        private void SpinDone()
        {
            _isSpinDone = true;
            _prizeValues = ConvertPrize(_prizeData);
            TxtPrizeValue.text = Utils.NumberGroup(_prizeValues.Sum(Convert.ToInt64));
            TxtNumJackpot.text = _numJackpot.ToString();
            StartCoroutine(IeShowEffect());
            StartCoroutine(IeShowLine(1));
        }

        /// <summary>
        /// Waits timer seconds, then draws each line number in _linesWin, passing it through
        /// Utils.GetSafeIndex with the bounds 1 and 20.
        /// </summary>
        private IEnumerator IeShowLine(float timer)
        {
            yield return new WaitForSeconds(timer);

            if (_linesWin.Count > 0)
            {
                foreach (var t in _linesWin)
                {
                    ReplayDrawLine.Instance.ShowLine(Utils.GetSafeIndex(t, 1, 20));
                }
            }
        }

        /// <summary>
        /// SpinReplay sets the flag and Reset clears it. While it is set, the effect shows for five
        /// seconds, then hides and re-enables the replay button.
        /// </summary>
        private IEnumerator IeShowEffect()
        {
            if (_isShowEffect)
            {
                EffectJackpot.SetActive(true);
                yield return new WaitForSeconds(5f);
                EffectJackpot.SetActive(false);
                BtnReplay.interactable = true;
            }
        }

        /// <summary>
        /// Room ids 1, 2 and 3 select their own sprite list; any other id leaves ListSprites as it
        /// was. The secondary icons of every column are reset either way.
        /// </summary>
        public void InitSlotItems(int roomId)
        {
            if (roomId == 1)
            {
                ListSprites = ListSprites1;
            }
            else if (roomId == 2)
            {
                ListSprites = ListSprites2;
            }
            else if (roomId == 3)
            {
                ListSprites = ListSprites3;
            }
            for (int i = 0; i < 5; i++)
            {
                _column[i].ResetIcon_SecondaryObj();
            }
        }

        private void StopSpin()
        {
            StartCoroutine(IEStopSpin());
        }

        private IEnumerator CheckStopSpin()
        {
            yield return new WaitForSeconds(2f);
            StopSpin();
        }

        private IEnumerator IESpin()
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 5; i++)
            {
                _primaryObj[i].SetActive(false);
                _secondaryObj[i].SetActive(true);
                yield return new WaitForSeconds(0.2f);
            }
        }

        private IEnumerator IEStopSpin()
        {
            for (int i = 0; i < 5; i++)
            {
                _primaryObj[i].SetActive(true);
                _secondaryObj[i].SetActive(false);
                yield return new WaitForSeconds(0.2f);
            }

            SpinDone();
        }

        /// <summary>
        /// Of the running coroutines, only the one held in _checkCoroutine is cancelled here.
        /// </summary>
        public void StopSpinImediate()
        {
            for (int i = 0; i < 5; i++)
            {
                _primaryObj[i].SetActive(true);
                _secondaryObj[i].SetActive(false);
            }
            if (_checkCoroutine != null)
            {
                StopCoroutine(_checkCoroutine);
            }
        }

        /// <summary>
        /// Splits the data on ';' and each non-empty entry on ','. Field 2 goes into the returned
        /// prize list; when field 1 equals 4, the entry is counted and field 0 goes into _linesWin.
        /// For "3,4,500;7,1,20;" the list is [500, 20], _linesWin is [3] and _numJackpot is 1. The
        /// empty entry after the last ';' is skipped.
        /// </summary>
        private List<long> ConvertPrize(string prizeData)
        {
            List<long> list = new List<long>();
            _linesWin.Clear();
            List<string> arrPrizeData = prizeData.Split(';').ToList();
            int countJackpot = 0;
            for (int i = 0; i < arrPrizeData.Count; i++)
            {
                if (arrPrizeData[i] != string.Empty)
                {
                    // The prize is read with long.Parse, matching the list of longs.
                    list.Add(long.Parse(arrPrizeData[i].Split(',')[2]));
                    var line = int.Parse(arrPrizeData[i].Split(',')[1]);
                    if (line == 4)
                    {
                        countJackpot++;
                        _linesWin.Add(int.Parse(arrPrizeData[i].Split(',')[0]));
                    }
                }
            }
            _numJackpot = countJackpot;
            return list;
        }

    }
}

/*
 * Animates the three-column slot reels and the separate wild reel of the Lucky Wild mini game.
 * StartSpin swaps each column to its spinning object, clears the result and starts two coroutines.
 * CheckStopSpin waits for a result passed in through GetData, paints the nine item images and then
 * stops the columns, while TimeOutSpin puts in a default result if none arrives. ListSlot holds
 * the result values and the wild methods read it later. When the stop sequence ends,
 * LuckyWildManager.SpinDone is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame.LuckyWild
{
    public class SpinManager : BSingleton<SpinManager>
    {
        /// <summary>
        /// Indexed by slot value minus one, so values 1 to 7 map to entries 0 to 6.
        /// </summary>
        public Sprite[] ListSprite = new Sprite[7];
        public GameObject[] PrimaryObj;
        public GameObject[] SecondaryObj;
        public Image[] Items;
        public Image[] SecondaryItems1;
        public Image[] SecondaryItems2;
        public Image[] SecondaryItems3;

        public GameObject WildPrimary;
        public GameObject WildSecondary;
        public Image WildItem;
        public Sprite[] ListWildSprite;
        public Text TxtWildMultiplier1;
        public Text TxtWildMultiplier2;
        public Text TxtWildMultiplier3;

        public Button BtnSpin;
        public Button BtnStop;

        public Animator AnimWildItem;
        public GameObject EffectLight;

        private List<int> ListSlot = new List<int>();
        /// <summary>
        /// Fallback nine-slot result used by ForceStopSpin. Every value is in 1..7, so SetItem can
        /// index ListSprite with it.
        /// </summary>
        private int[] DefaultList = new int[] { 1, 2, 3, 4, 5, 6, 7, 1, 2 };

        private bool _isGetData;
        private bool _isSetItemDone;
        private float _timeSpin = 1.5f;
        private float _timeSpinColumn = 0.3f;
        private IEnumerator _coroutine;
        private Coroutine _checkStopCoroutine;

        private Color _imgBlurColor;
        private Image[] _imgBlurSpin = new Image[3];
        private Animator _animGetWild1;
        private Animator _animGetWild2;
        private Animator _animGetWild3;
        private bool _isAnimRun1 = false;
        private bool _isAnimRun2 = false;
        private bool _isAnimRun3 = false;

        private void Start()
        {
            // Animators on items 3 to 5, the positions where StartSpinWild and SetTextMultiplier
            // test the slot value for 1.
            _animGetWild1 = Items[3].GetComponent<Animator>();
            _animGetWild2 = Items[4].GetComponent<Animator>();
            _animGetWild3 = Items[5].GetComponent<Animator>();
            Init();
        }

        private void OnDisable()
        {
            StopSpinImmediate();
            StopWildSpinImmediate();
        }

        private void Init()
        {
            for (int i = 0; i < 3; i++)
                _imgBlurSpin[i] = SecondaryObj[i].transform.FindChild("BlurSpin").GetComponent<Image>();
            // The first overlay's colour is the base. SetSpeed changes only its alpha and then
            // copies it to all three overlays.
            _imgBlurColor = _imgBlurSpin[0].color;
        }

        /// <summary>
        /// Speed 1 is the slowest and 3 the fastest, and any other value leaves timing and blur as
        /// they were. At speed 3 the column delay is 0, so all columns switch in the same frame.
        /// This depends on Init having filled _imgBlurSpin.
        /// </summary>
        public void SetSpeed(int speed)
        {
            if (speed == 1)
            {
                _timeSpin = 2f;
                _timeSpinColumn = 0.5f;
                for (int i = 0; i < 3; i++)
                {
                    _imgBlurColor.a = 130f / 255f;
                    _imgBlurSpin[i].color = _imgBlurColor;
                }
            }
            else if (speed == 2)
            {
                _timeSpin = 1.5f;
                _timeSpinColumn = 0.25f;
                for (int i = 0; i < 3; i++)
                {
                    _imgBlurColor.a = 170f / 255f;
                    _imgBlurSpin[i].color = _imgBlurColor;
                }
            }
            else if (speed == 3)
            {
                _timeSpin = 1f;
                _timeSpinColumn = 0f;
                for (int i = 0; i < 3; i++)
                {
                    _imgBlurColor.a = 200f / 255f;
                    _imgBlurSpin[i].color = _imgBlurColor;
                }
            }
        }

        public void StartSpin()
        {
            _isGetData = false;
            _isSetItemDone = false;
            _isAnimRun1 = false;
            _isAnimRun2 = false;
            _isAnimRun3 = false;
            TxtWildMultiplier1.text = string.Empty;
            TxtWildMultiplier2.text = string.Empty;
            TxtWildMultiplier3.text = string.Empty;
            
            // Emptied so the next GetData writes into a clean list.
            ListSlot.Clear();
            Spin();
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            _coroutine = TimeOutSpin();
            StartCoroutine(_coroutine);
        }

        public void GetData(string slotData)
        {
            // This only sets the flag; the images are painted on the next CheckStopSpin pass, not
            // here.
            Utils.ConvertSlot(slotData, ListSlot, 9);
            _isGetData = true;
        }

        private void Spin()
        {
            StartCoroutine(IESpin());
            if (_checkStopCoroutine != null)
                StopCoroutine(_checkStopCoroutine);
            _checkStopCoroutine = StartCoroutine(CheckStopSpin());
        }

        private void StopSpin()
        {
            StartCoroutine(IEStopSpin());
        }

        /// <summary>
        /// Each pass waits _timeSpin, paints the items if data has arrived, waits another 0.5 s,
        /// and stops once painting is done. At speed 2 with data already there, the stop begins
        /// after 2 s and SpinDone follows 3 × 0.25 = 0.75 s later. If data is late, the pass
        /// repeats every _timeSpin + 0.5 s.
        /// </summary>
        private IEnumerator CheckStopSpin()
        {
            while (true)
            {
                yield return new WaitForSeconds(_timeSpin);
                if (_isGetData)
                    SetItem();
                yield return new WaitForSeconds(0.5f);
                if (_isSetItemDone)
                {
                    StopSpin();
                    break;
                }
            }
        }

        private IEnumerator IESpin()
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 3; i++)
            {
                PrimaryObj[i].SetActive(false);
                SecondaryObj[i].SetActive(true);
                yield return new WaitForSeconds(_timeSpinColumn);
            }
        }

        private IEnumerator IEStopSpin()
        {
            for (int i = 0; i < 3; i++)
            {
                PrimaryObj[i].SetActive(true);
                SecondaryObj[i].SetActive(false);
                yield return new WaitForSeconds(_timeSpinColumn);
            }
            LuckyWildManager.Instance.SpinDone();
        }

        public void StopSpinImmediate()
        {
            for (int i = 0; i < 3; i++)
            {
                PrimaryObj[i].SetActive(true);
                SecondaryObj[i].SetActive(false);
            }
        }

        public void ForceStopSpin()
        {
            // A default result is put in place and marked as received, so the running
            // CheckStopSpin paints it and stops the reels the normal way.
            ListSlot = new List<int>(DefaultList);
            _isGetData = true;
            StopCoroutine(_coroutine);
        }

        private IEnumerator TimeOutSpin()
        {
            float timeOut = 0;
            while (true)
            {
                yield return new WaitForSeconds(1f);
                timeOut++;
                // Counts whole seconds, so the check happens after 21 s. The coroutine ends then
                // whether or not data came.
                if (timeOut > 20)
                {
                    if (!_isGetData)
                    {
                        StartCoroutine(LuckyWildManager.Instance.ShowMessage(3));
                        ForceStopSpin();
                    }
                    break;
                }
            }
        }

        private void SetItem()
        {
            for (int i = 0; i < 9; i++)
            {
                // Expects ListSlot to hold nine values, each 1 to 7. A value of 1 selects
                // ListSprite[0].
                Items[i].GetComponent<Image>().sprite = ListSprite[ListSlot[i] - 1];
            }
            _isSetItemDone = true;
        }

        public void StartSpinWild(int multiplier)
        {
            WildSpin();
            // Multiplier 1 picks ListWildSprite[0], so the multiplier must be at least 1 and
            // within the sprite list.
            WildItem.sprite = ListWildSprite[multiplier - 1];
            EffectLight.SetActive(true);
            AnimWildItem.SetBool("isWild", true);
            // Each call starts only the first of positions 3 to 5 that holds 1 and has not
            // animated yet, so repeated calls in one spin move through them in order.
            if (ListSlot[3] == 1 && !_isAnimRun1)
            {
                _animGetWild1.SetBool("isWild", true);
                _isAnimRun1 = true;
            }
            else if (ListSlot[4] == 1 && !_isAnimRun2)
            {
                _animGetWild2.SetBool("isWild", true);
                _isAnimRun2 = true;
            }
            else if (ListSlot[5] == 1 && !_isAnimRun3)
            {
                _animGetWild3.SetBool("isWild", true);
                _isAnimRun3 = true;
            }
        }

        private void WildSpin()
        {
            StartCoroutine(IEWaitToStop());
            WildPrimary.SetActive(false);
            WildSecondary.SetActive(true);
        }

        private void WildStopSpin()
        {
            WildPrimary.SetActive(true);
            WildSecondary.SetActive(false);
        }

        private IEnumerator IEWaitToStop()
        {
            yield return new WaitForSeconds(2.5f);
            WildStopSpin();
        }

        public void StopWildSpinImmediate()
        {
            WildPrimary.SetActive(true);
            WildSecondary.SetActive(false);
            EffectLight.SetActive(false);
        }

        public void SetTextMultiplier(int multi)
        {
            // An empty label marks a position that has no label yet. Each call writes to the next
            // unlabelled position holding 1, so a multiplier of 3 becomes "3x".
            if (ListSlot[3] == 1 && TxtWildMultiplier1.text == string.Empty)
                TxtWildMultiplier1.text = multi + "x";
            else if (ListSlot[4] == 1 && TxtWildMultiplier2.text == string.Empty)
                TxtWildMultiplier2.text = multi + "x";
            else if (ListSlot[5] == 1 && TxtWildMultiplier3.text == string.Empty)
                TxtWildMultiplier3.text = multi + "x";

            // Ends the wild effect and all item animations, whichever label was written.
            EffectLight.SetActive(false);
            AnimWildItem.SetBool("isWild", false);
            _animGetWild1.SetBool("isWild", false);
            _animGetWild2.SetBool("isWild", false);
            _animGetWild3.SetBool("isWild", false);
        }
    }
}

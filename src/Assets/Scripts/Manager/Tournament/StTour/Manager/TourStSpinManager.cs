/*
 * Runs the reel spin. OnclickStartSpin resets the flags and starts the spin animation, a polling
 * coroutine and a server timeout. CheckStopSpin waits for data delivered through GetData, writes
 * the 15 symbols with SetItem, and then IEStopSpin restores the columns one by one. SpinDone then
 * notifies the views. If no data arrives within timeOutSecond, ST_TimeOutSpin shows a message and
 * ForceStopSpin substitutes DefaultList, so the reels still stop.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    public class TourStSpinManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake by every instance, so the last one to wake is the one referenced.
        /// </summary>
        public static TourStSpinManager Instance;

        /// <summary>
        /// Indexed by symbol id minus one: id 1 selects element 0 and id 11 selects element 10.
        /// </summary>
        public Sprite[] ListSprite = new Sprite[11];
        public Sprite[] ListSpriteNormal = new Sprite[11];
        public Sprite[] ListSpriteBlur = new Sprite[11];
        public List<TourStSpinItemScript> ListItem;

        public GameObject[] PrimaryObj;
        public GameObject[] SecondaryObj;

        /// <summary>
        /// _isGetData is set by GetData or ForceStopSpin and _setItemDone by SetItem; CheckStopSpin
        /// acts on both, and IsSpinDone becomes true only in SpinDone.
        /// </summary>
        private bool _isGetData;
        private bool _setItemDone;
        public bool IsSpinDone;

        private List<int> ListSlotItem = new List<int>();
        private IEnumerator _coroutine;
        /// <summary>
        /// The 15 symbol ids used for the opening board and as the fallback result on timeout.
        /// </summary>
        private int[] DefaultList = new int[] { 1, 8, 11, 4, 5, 6, 7, 8, 9, 10, 2, 5, 9, 4, 3 };
        public float SpinSpeed;
        /// <summary>
        /// Stays 30 only until Start replaces it with GameManager.GameConfig.SpinTimeout.
        /// </summary>
        float timeOutSecond = 30; //Thoi gian cho server tra ket qua

        void Awake()
        {
            Instance = this;
            SetSpeed(30);
        }

        void Start()
        {
            timeOutSecond = GameManager.GameConfig.SpinTimeout;
            ResetStatus();
        }

        public void ResetStatus()
        {
            _isGetData = false;
            _setItemDone = false;
            IsSpinDone = false;
            ListSlotItem.Clear();
        }

        public void SetSpeed(float speed)
        {
            SpinSpeed = speed;
        }

        //Set item mac dinh khi vao game
        public void InitSlotItems()
        {
            // For example, DefaultList[0] is 1, so ListItem[0] gets ListSprite[0], and
            // DefaultList[2] is 11, so ListItem[2] gets ListSprite[10].
            for (int i = 0; i < 15; i++)
            {
                ListItem[i].GetComponent<Image>().sprite = ListSprite[DefaultList[i] - 1];
            }
        }

        /// <summary>
        /// ResetStatus must run first so flags and data from the previous spin cannot stop this one
        /// early. The timeout is kept in _coroutine so GetData and ForceStopSpin can stop it.
        /// </summary>
        public void OnclickStartSpin()
        {
            ResetStatus();
            Spin();

            _coroutine = ST_TimeOutSpin();
            StartCoroutine(_coroutine);
        }

        // Wait init data after wheel spin
        private void Spin()
        {
            StartCoroutine(IESpin());
            StartCoroutine(CheckStopSpin());

            SoundManager.Instance.Sound_Play_Spin.Play();
        }

        // Stop wheel spin
        private void StopSpin()
        {
            StartCoroutine(IEStopSpin());
        }

        /// <summary>
        /// Each pass waits 1.5 s, applies data if present, then waits 0.5 s and stops once items
        /// are set. For example, data at 0.8 s is drawn at 1.5 s and the stop begins at 2.0 s,
        /// while data at 1.6 s waits until 3.5 s and 4.0 s.
        /// </summary>
        private IEnumerator CheckStopSpin()
        {
            while (true)
            {
                yield return new WaitForSeconds(1.5f);

                if (_isGetData)
                {
                    SetItem();
                }

                yield return new WaitForSeconds(0.5f);
                if (_setItemDone)
                {
                    StopSpin();
                    break;
                }
            }
        }

        /// <summary>
        /// Switches columns 0 to 4 from their PrimaryObj to their SecondaryObj at 0.2, 0.5, 0.8,
        /// 1.1 and 1.4 s after the call.
        /// </summary>
        private IEnumerator IESpin()
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 5; i++)
            {
                PrimaryObj[i].SetActive(false);
                SecondaryObj[i].SetActive(true);
                yield return new WaitForSeconds(0.3f);
            }
        }

        /// <summary>
        /// Restores the columns 0.3 s apart; SpinDone fires after the final wait, about 1.5 s after
        /// the stop began.
        /// </summary>
        private IEnumerator IEStopSpin()
        {
            for (int i = 0; i < 5; i++)
            {
                PrimaryObj[i].SetActive(true);
                SecondaryObj[i].SetActive(false);
                yield return new WaitForSeconds(0.3f);
            }

            SpinDone();
        }

        /// <summary>
        /// Time out handler when not get data from server after spining
        /// </summary>
        private IEnumerator ST_TimeOutSpin()
        {
            // Accumulates Time.deltaTime each frame, so the limit is measured in scaled game time.
            // Once past it, the coroutine acts only if no data has arrived, then ends.
            float timeOut = 0;
            while (true)
            {
                timeOut += Time.deltaTime;
                if (timeOut <= timeOutSecond)
                {
                    yield return null;
                    continue;
                }

                if (!_isGetData)
                {
                    SlotManager<TourSamTruyenManager>.Instance.ShowMessage("Không lấy được dữ liệu phiên quay. Mời bạn thử lại"
                        , 3f);
                    ForceStopSpin();
                }
                break;
            }
        }

        /// <summary>
        /// Restores all five columns in one frame without waiting or calling SpinDone, leaving the
        /// reels at rest.
        /// </summary>
        public void StopSpinImediate()
        {
            for (int i = 0; i < 5; i++)
            {
                PrimaryObj[i].SetActive(true);
                SecondaryObj[i].SetActive(false);
            }
        }

        /// <summary>
        /// Supplies DefaultList as the result and raises _isGetData, so the next CheckStopSpin pass
        /// draws the default board and stops the reels normally.
        /// </summary>
        public void ForceStopSpin()
        {
            ListSlotItem = new List<int>(DefaultList);
            _isGetData = true;
            StopCoroutine(_coroutine);
        }

        public void SpinDone()
        {
            IsSpinDone = true;
            SlotManager<TourSamTruyenManager>.Instance.Views.OnSpinDone();
        }

        /// <summary>
        /// Keeps the given list itself as the result and stops the timeout; the null check covers
        /// data arriving when no timeout has been started.
        /// </summary>
        public void GetData(List<int> listSlot)
        {
            ListSlotItem = listSlot;
            _isGetData = true;

            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }

        /// <summary>
        /// Needs at least 15 ids, each from 1 to 11; for example, an id of 5 gives that cell
        /// ListSprite[4].
        /// </summary>
        public void SetItem()
        {
            for (int i = 0; i < 15; i++)
            {
                ListItem[i].GetComponent<Image>().sprite = ListSprite[ListSlotItem[i] - 1];
            }

            _setItemDone = true;
        }
    }
}

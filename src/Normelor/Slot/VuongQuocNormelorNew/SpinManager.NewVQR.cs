/*
 * Runs the five-column reel animation for one spin and fills the fifteen symbol images with the
 * result. OnclickStartSpin clears the shared flags and starts IESpin, which swaps each column to
 * its spinning object. It also starts the CheckStopSpin poll and the VQR_TimeOutSpin watchdog. A
 * result arrives through GetData or ForceStopSpin, which set _isGetData; the poll then calls
 * SetItem, which sets _setItemDone, and on its next check calls StopSpin. StopSpin restores the
 * columns one by one and ends with SpinDone notifying the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Normelor.Slot.VuongQuocNormelor;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew {
    public class SpinManager : MonoBehaviour {
        public static SpinManager Instance;

        private SpinColumnScript[] _column = new SpinColumnScript[5];
        private GameObject[] _primaryObj = new GameObject[5];
        private GameObject[] _secondaryObj = new GameObject[5];

        /// <summary>
        /// Fifteen symbol images in row-major order: rows ImageItem1 to ImageItem3 outside, columns
        /// inside, so index = row*5 + column and ListItem[7] is ImageItem2 of PanelCollum3.
        /// </summary>
        [HideInInspector]
        public List<SpinItemScript> ListItem = new List<SpinItemScript>();

        public Sprite[] ListSprite = new Sprite[7];

        private bool _isGetData;
        private bool _setItemDone;
        private IEnumerator _coroutine;
        private IEnumerator _checkCoroutine;

        List<int> ListSlotItem = new List<int>();

        public Sprite[] ListSpriteRoom1 = new Sprite[7];
        public Sprite[] ListSpriteRoom2 = new Sprite[7];
        public Sprite[] ListSpriteRoom3 = new Sprite[7];

        /// <summary>
        /// Symbol values 1 to 7 in ListItem order; RandomDefaultList points this field at one of
        /// the three arrays below without copying it.
        /// </summary>
        int[] DefaultList = {1, 2, 3, 4, 5, 6 , 7 , 1 , 2 , 3 , 7 , 4 , 5 , 6 , 7 };

        int[] DefaultList1 = {1, 2, 3, 4, 5, 6 , 7 , 1 , 2 , 3 , 7 , 4 , 5 , 6 , 7 };
        int[] DefaultList2 = {7 , 6 , 5 , 4 , 5 , 1 , 2 , 3 , 4 , 7 , 2 , 1 , 3 , 6 , 7 };
        int[] DefaultList3 = {1 , 2 , 4 , 7 , 2 , 6 , 7 , 3 , 5 , 3 , 7 , 4 , 5 , 6 , 1 };

        float timeOutSecond = 30f;
        void Start() {
            Instance = this;
            Init();
            timeOutSecond = GameManager.GameConfig.SpinTimeout;
            ResetStatus();
        }

        void Init() {
            for (int i = 0; i < 5; i++) {
                _column[i] = transform.FindChild("Collums/PanelCollum" + (i + 1)).GetComponent<SpinColumnScript>();
                _primaryObj[i] = _column[i].transform.FindChild("PrimaryObject").gameObject;
                _secondaryObj[i] = _column[i].transform.FindChild("SecondaryObject").gameObject;
            }
            for (int j = 0; j < 3; j++) {
                for (int i = 0; i < 5; i++) {
                    ListItem.Add(_primaryObj[i].transform.FindChild("ImageItem" + (j + 1)).gameObject.AddComponent<SpinItemScript>());
                }
            }
        }

        public void ResetStatus() {
            _isGetData = false;
            _setItemDone = false;
            ListSlotItem.Clear();
        }

        void RandomDefaultList()
        {
            // Integer Range excludes the upper bound, so the result is 1, 2 or 3, one per default
            // layout.
            int random = UnityEngine.Random.Range(1, 4);
            if(random == 1)
            {
                DefaultList = DefaultList1;
            }
            else if (random == 2)
            {
                DefaultList = DefaultList2;
            }
            else
            {
                DefaultList = DefaultList3;
            }
        }

        /// <summary>
        /// Room ids other than 1 to 3 leave ListSprite as it was; a default layout is shown at once
        /// and each column's spinning object is reset.
        /// </summary>
        public void InitSlotItems(int roomID) {
            switch (roomID) {
                case 1:
                    ListSprite = ListSpriteRoom1;
                    break;
                case 2:
                    ListSprite = ListSpriteRoom2;
                    break;
                case 3:
                    ListSprite = ListSpriteRoom3;
                    break;
            }
            RandomDefaultList();
            for (int i = 0; i < 15; i++) {
                ListItem[i].GetComponent<Image>().sprite = ListSprite[DefaultList[i] - 1];
            }
            for (int j = 0; j < 5; j++) {
                _column[j].ResetIcon_SecondaryObj();
            }
        }

        public void OnclickStartSpin() {
            ResetStatus();
            Spin();
            _coroutine = VQR_TimeOutSpin();
            StartCoroutine(_coroutine);
        }

        void Spin() {
            StartCoroutine(IESpin());
            _checkCoroutine = CheckStopSpin();
            StartCoroutine(_checkCoroutine);
			SoundManager.Instance.Sound_Spin.Play();
        }

        void StopSpin() {
            StartCoroutine(IEStopSpin());
        }

        /// <summary>
        /// Checks every 2 seconds (1.5 then 0.5): if data has arrived the symbols are set, and the
        /// check half a second later stops the reels, so even an instant reply leaves the reels
        /// spinning about 2 seconds.
        /// </summary>
        IEnumerator CheckStopSpin() {
            while (true) {
                yield return new WaitForSeconds(1.5f);
                if (_isGetData) {
                    SetItem();
                }
                yield return new WaitForSeconds(0.5f);
                if (_setItemDone) {
                    StopSpin();
                    break;
                }
            }
        }

        IEnumerator IESpin() {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 5; i++) {
                _primaryObj[i].SetActive(false);
                _secondaryObj[i].SetActive(true);
                yield return new WaitForSeconds(0.2f);
            }
        }

        IEnumerator IEStopSpin() {
            for (int i = 0; i < 5; i++) {
                _primaryObj[i].SetActive(true);
                _secondaryObj[i].SetActive(false);
                yield return new WaitForSeconds(0.2f);
            }
            SpinDone();
        }

        /// <summary>
        /// Adds up frame time until timeOutSecond, taken from the game config in Start. If no
        /// result has arrived by then, it shows a message for 3 seconds and returns to room
        /// selection; otherwise it simply ends.
        /// </summary>
        IEnumerator VQR_TimeOutSpin() {
            float timeOut = 0f;
            while (true) {
                timeOut += Time.deltaTime;
                if (timeOut > timeOutSecond) {
                    if (!_isGetData) {
                        SlotManager<VQRNewManager>.Instance.ShowMessage("Không lấy được dữ liệu phiên quay. Mời bạn thử lại", 3f);
                        BSingleton<MenuManager>.Instance.BackToSelectRoom();
                    }
                    break;
                }
                else {
                    yield return 0;
                }
            }
        }

        public void StopTimeOut() {
            if (_coroutine != null) {
                StopCoroutine(_coroutine);
            }
        }

        /// <summary>
        /// Supplies a copy of the current default layout as the result, so the poll finishes the
        /// spin normally; with _isGetData now true, the watchdog shows no message.
        /// </summary>
        public void ForceStopSpin() {
            ListSlotItem = new List<int>(DefaultList);
            _isGetData = true;
        }

        /// <summary>
        /// Stops the poll, shows the default symbols and reveals every column at once; unlike
        /// StopSpin, it sends no SpinDone notification.
        /// </summary>
        public void StopSpinImediate() {
            if (_checkCoroutine != null) {
                StopCoroutine(_checkCoroutine);
            }
            ListSlotItem = new List<int>(DefaultList);
            SetItem();
            for (int i = 0; i < 5; i++) {
                _primaryObj[i].SetActive(true);
                _secondaryObj[i].SetActive(false);
            }
        }

        public void SpinDone() {
            SlotManager<VQRNewManager>.Instance.View.OnSpinDone();
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so a later ResetStatus clears that same
        /// list; it expects _coroutine to have been set by OnclickStartSpin.
        /// </summary>
        public void GetData(List<int> listSlot) {
            ListSlotItem = listSlot;
            _isGetData = true;
            StopCoroutine(_coroutine);
        }

        /// <summary>
        /// Needs at least 15 values, each from 1 to 7, since value v shows ListSprite[v - 1] on
        /// ListItem[i]; in a normal spin the primary objects are hidden by now, so the result
        /// appears as IEStopSpin reactivates them.
        /// </summary>
        public void SetItem() {
            for (int i = 0; i < 15; i++) {
                ListItem[i].GetComponent<Image>().sprite = ListSprite[ListSlotItem[i] - 1];
            }
            _setItemDone = true;
        }
    }
}

/*
 * Runs the double-or-nothing side game. StartGame reads the current spin's X2 data, shows the
 * stake and its double, and spawns four pickable items. A pick sends PlayX2 to the hub, and
 * CheckResult then reads the server's X2Data to choose win, lose or final win. Every result
 * reveals all four items, and ending the game leads either to a winnings popup or a plain hide.
 * Both end paths then call OnX2GameEnd and finish the tour when the balance is zero and no free
 * spin is pending. The fields _tmpId, _startX2Value, _x2Value and _curStep carry the state between
 * these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using Assets.Scripts.Manager.Tournament.StTour;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Model.Tournament.SamTruyenTour;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    public class TourStX2Manager : MonoBehaviour
    {
        public GameObject PanelContent;
        public GameObject PrefabBtn;
        public Button BtnX2;
        public Button BtnStop;
        /// <summary>
        /// Spawned item buttons, kept at the same index as their X2ItemObject components in
        /// listX2Object; every loop in this class assumes exactly four.
        /// </summary>
        private GameObject[] listBtn = new GameObject[4];
        private X2ItemObject[] listX2Object = new X2ItemObject[4];
        /// <summary>
        /// Scene anchors whose world positions place the spawned items, index for index.
        /// </summary>
        public GameObject[] listObject = new GameObject[4];
        public Text TxtNotify;
        /// <summary>
        /// Current stake of the round; after a result it holds the server's PrizeValue, which is
        /// also what the popup reports as winnings.
        /// </summary>
        private long _startX2Value;
        /// <summary>
        /// Always twice _startX2Value, the amount shown as reachable by the next pick.
        /// </summary>
        private long _x2Value;
        public TextNumberHelper TxtstartBetValue;
        public TextNumberHelper TxtX2Value;
        public Text TxtResult;
        /// <summary>
        /// Index of the item the player picked, which Set_ItemImage needs to arrange the reveal
        /// around it.
        /// </summary>
        private int _tmpId;
        private bool _isWin;
        /// <summary>
        /// Step reported by the server; step 3 is treated as the last one, where no further
        /// doubling is offered.
        /// </summary>
        private int _curStep;
        public GameObject PanelPopUpResult;
        public Sprite SprMiniItem1;
        public Sprite SprMiniItem2;

        private static TourStX2Manager _instance;
        /// <summary>
        /// Lazily finds the scene instance on first access; Awake destroys any second copy so this
        /// keeps pointing at one object.
        /// </summary>
        public static TourStX2Manager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<TourStX2Manager>();
                }

                return _instance;
            }
        }

        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            
        }

        /// <summary>
        /// Sets up a fresh X2 session from the last spin's X2Game data and deals the first set of
        /// items.
        /// </summary>
        public void StartGame()
        {
            SlotManager<TourSamTruyenManager>.Instance.PlayX2Game();
            SoundManager.Instance.Sound_X2_Lose.Play();
            var data = SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData.X2Game;
            // Listeners are cleared before being added so that repeated sessions do not stack
            // handlers and fire them several times per click.
            BtnX2.onClick.RemoveAllListeners();
            BtnStop.onClick.RemoveAllListeners();
            BtnStop.gameObject.SetActive(true);
            BtnX2.onClick.AddListener(OnClick_X2_Next);
            // Stopping hides both buttons at once so no further doubling or second stop can be
            // sent while the hub processes the stop.
            BtnStop.onClick.AddListener(()=>
            {
                BtnX2.gameObject.SetActive(false);
                BtnStop.gameObject.SetActive(false);
                SlotManager<TourSamTruyenManager>.Instance.Hub.StopX2();
            });
            _curStep = data.CurrentStep;
            _startX2Value = data.StartBetValue;
            // For example, a start bet of 5,000 shows 10,000 as the value to play for.
            _x2Value = _startX2Value*2;
            TxtstartBetValue.SetTo(_startX2Value);
            TxtX2Value.SetTo(_x2Value);
            ResetItem();
        }

        /// <summary>
        /// Replaces the previous four items with new ones and puts the round back to the "choose"
        /// state; BtnX2 stays hidden until a win shows it again.
        /// </summary>
        public void ResetItem()
        {
            for (int i = 0; i < 4; i++)
            {
                // Both the button objects and their item components from the previous round are
                // destroyed before AddItem overwrites the array slots.
                Destroy(listBtn[i]);
                Destroy(listX2Object[i]);
            }
            AddItem();
            BtnX2.gameObject.SetActive(false);
            _isWin = false;
            TxtNotify.text = "CHỌN MỘT BIỂU TƯỢNG";
        }

        /// <summary>
        /// Creates the four clickable items from the prefab, each placed at its anchor and tagged
        /// with its index as id.
        /// </summary>
        public void AddItem()
        {
            for (int i = 0; i < 4; i++)
            {
                listBtn[i] = Instantiate(PrefabBtn);
                listBtn[i].SetActive(true);
                listBtn[i].transform.SetParent(PanelContent.transform);
                // SetParent keeps world scale by default, so local scale is reset to one to match
                // the panel.
                listBtn[i].transform.localScale = Vector3.one;
                listBtn[i].transform.position = listObject[i].transform.position;
                listX2Object[i] = listBtn[i].GetComponent<X2ItemObject>();
                listX2Object[i].id = i;
                // The listener has no argument, so ChoseX2Item must recover which item was clicked
                // from the event system.
                listBtn[i].GetComponent<Button>().onClick.AddListener(ChoseX2Item);
            }
            
        }

        /// <summary>
        /// Records the clicked item's id, asks the server to play the step and locks all four items
        /// so only one pick per round is sent.
        /// </summary>
        public void ChoseX2Item()
        {
            // The clicked button is the event system's current selection, which is how the shared
            // listener tells the four items apart.
            var clickObj = SlotManager<TourSamTruyenManager>.Instance.EventSys.currentSelectedGameObject;
            var itemObj = clickObj.GetComponent<X2ItemObject>();
            _tmpId = itemObj.id;
            SlotManager<TourSamTruyenManager>.Instance.Hub.PlayX2();
            itemObj.OpenEffect();
            itemObj.HighLight();
            for (int i = 0; i < 4; i++)
            {
                listBtn[i].GetComponent<Button>().interactable = false;
            }
            SoundManager.Instance.Sound_X2_Click.Play();
        }

        /// <summary>
        /// After a short wait, takes the server's X2Data and sets stake, double and step from it.
        /// It then chooses the outcome: a positive prize below step 3 is a win with continuing
        /// allowed, and a zero prize is a loss. A positive prize at step 3 is a final win that
        /// locks the items, hides Stop and ends the game after 2 seconds. For example, PrizeValue
        /// 20,000 at step 2 gives a stake of 20,000, a double of 40,000 and a win.
        /// </summary>
        public IEnumerator CheckResult()
        {
            yield return new WaitForSeconds(0.1f);
            _startX2Value = SlotManager<TourSamTruyenManager>.Instance.X2Data.PrizeValue;
            _x2Value = _startX2Value * 2;
            _curStep = SlotManager<TourSamTruyenManager>.Instance.X2Data.CurrentStep;
            if (_x2Value > 0 && SlotManager<TourSamTruyenManager>.Instance.X2Data.CurrentStep < 3)
            {
                ResultWin();
            }
            else if (_x2Value == 0)
            {
                ResultLose();
            }
            else if (SlotManager<TourSamTruyenManager>.Instance.X2Data.CurrentStep == 3 && _x2Value > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    listBtn[i].GetComponent<Button>().interactable = false;
                }
                BtnStop.gameObject.SetActive(false);
                ResultWin();
                // Invoke resolves the method by its string name, so renaming FinishX2Game would
                // silently stop the game from ending here.
                Invoke("FinishX2Game",2.0f);
            }
        }

        /// <summary>
        /// Waits a second so the reveal and sound play first, then animates both counters to the
        /// new values and shows the outcome text.
        /// </summary>
        IEnumerator ShowResultOneStep(bool win)
        {
            yield return new WaitForSeconds(1.0f);
            TxtstartBetValue.StartIncreaseTo(_startX2Value);
            TxtX2Value.StartIncreaseTo(_x2Value);
            if (win)
            {
                TxtNotify.text = "CHÚC MỪNG BẠN!";
                // BtnX2 is offered only below step 3, so the final step cannot be doubled again.
                if (_curStep < 3)
                {
                    BtnX2.gameObject.SetActive(true);
                }
            }
            else
            {
                TxtNotify.text = "RẤT TIẾC. BẠN ĐÃ THUA!";
            }
        }

        /// <summary>
        /// Marks the round won, reveals the items around the pick and starts the delayed result
        /// display.
        /// </summary>
        public void ResultWin()
        {
            SoundManager.Instance.Sound_X2_Win.Play();
            _isWin = true;
            Set_ItemImage(_isWin, _tmpId);
            StartCoroutine(ShowResultOneStep(_isWin));
        }

        /// <summary>
        /// Hides Stop, reveals the items as a loss and, 2 seconds later, closes the game through
        /// the same path as a manual stop.
        /// </summary>
        public void ResultLose()
        {
            BtnStop.gameObject.SetActive(false);
            SoundManager.Instance.Sound_X2_Lose.Play();
            _isWin = false;
            Set_ItemImage(_isWin, _tmpId);
            StartCoroutine(ShowResultOneStep(_isWin));
            StartCoroutine(StopX2Game());
        }

        IEnumerator StopX2Game()
        {
            yield return new WaitForSeconds(2.0f);
            OnClick_StopX2Game();
        }

        public void OnClick_X2_Next()
        {
            ResetItem();
        }

        /// <summary>
        /// Ends the session: with at least one step played and a positive value, the winnings popup
        /// is shown; otherwise the view is hidden after half a second. In both cases further X2
        /// play is disabled on the view manager.
        /// </summary>
        public void OnClick_StopX2Game()
        {
            BtnStop.gameObject.SetActive(false);
            if (_curStep > 0 && _x2Value>0) {
                StartCoroutine(ShowResultPopUp());
            }else
            {
                StartCoroutine(IeHideWhenLose());
            }
            SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayX2Game = false;
        }

        /// <summary>
        /// Hides the X2 view, reports the end and finishes the tour when no balance and no free
        /// spin remain.
        /// </summary>
        IEnumerator IeHideWhenLose()
        {
            yield return new WaitForSeconds(0.5f);
            SlotManager<TourSamTruyenManager>.Instance.Views.x2GameView.Hide();
            SlotManager<TourSamTruyenManager>.Instance.OnX2GameEnd();
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Balance == 0 && !SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayFreeSpin)
            {
                SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour();
            }
        }

        /// <summary>
        /// Final-step ending: tells the hub to stop, disables further X2 play and shows the
        /// winnings popup.
        /// </summary>
        public void FinishX2Game()
        {
            SlotManager<TourSamTruyenManager>.Instance.Hub.StopX2();
            SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayX2Game = false;
            StartCoroutine(ShowResultPopUp());   
        }

        /// <summary>
        /// Shows _startX2Value as the won amount for 3 seconds, then closes and checks whether the
        /// tour must finish.
        /// </summary>
        public IEnumerator ShowResultPopUp()
        {
            PanelPopUpResult.SetActive(true);
            TxtResult.text = _startX2Value.ToString().NumberGroup();
            yield return new WaitForSeconds(3.0f);
            Close_PopUp();
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Balance == 0 && !SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayFreeSpin)
            {
                SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour();
            }

        }

        /// <summary>
        /// The X2 view is hidden only if the popup was open, but OnX2GameEnd is reported either
        /// way.
        /// </summary>
        public void Close_PopUp()
        {
            if (PanelPopUpResult.activeSelf)
            {
                PanelPopUpResult.SetActive(false);
                SlotManager<TourSamTruyenManager>.Instance.Views.x2GameView.Hide();
            }
            SlotManager<TourSamTruyenManager>.Instance.OnX2GameEnd();
        }

        /// <summary>
        /// Reveals all four items around the pick using fixed partner pairs. On a win, the pick and
        /// one partner get the win sprite (0 with 1, 1 with 3, 2 with 0, 3 with 2) and the others
        /// the lose sprite. On a loss, the pick gets the lose sprite, two others the win sprite and
        /// the last one the lose sprite. For example, a loss on item 2 shows items 0 and 1 as wins
        /// and 2 and 3 as losses.
        /// </summary>
        public void Set_ItemImage(bool win, int itemID)
        {
            if (win)
            {
                SetItem_Win(listX2Object[itemID]);
                if (itemID == 0)
                {
                    SetItem_Win(listX2Object[1]);
                    SetItem_Lose(listX2Object[2]);
                    SetItem_Lose(listX2Object[3]);
                }
                if (itemID == 1)
                {
                    SetItem_Win(listX2Object[3]);
                    SetItem_Lose(listX2Object[0]);
                    SetItem_Lose(listX2Object[2]);
                }
                if (itemID == 2)
                {
                    SetItem_Win(listX2Object[0]);
                    SetItem_Lose(listX2Object[1]);
                    SetItem_Lose(listX2Object[3]);
                }
                if (itemID == 3)
                {
                    SetItem_Win(listX2Object[2]);
                    SetItem_Lose(listX2Object[1]);
                    SetItem_Lose(listX2Object[0]);
                }
            }
            else
            {
                SetItem_Lose(listX2Object[itemID]);
                if (itemID == 0)
                {
                    SetItem_Win(listX2Object[1]);
                    SetItem_Win(listX2Object[2]);
                    SetItem_Lose(listX2Object[3]);
                }
                if (itemID == 1)
                {
                    SetItem_Win(listX2Object[3]);
                    SetItem_Win(listX2Object[0]);
                    SetItem_Lose(listX2Object[2]);
                }
                if (itemID == 2)
                {
                    SetItem_Win(listX2Object[0]);
                    SetItem_Win(listX2Object[1]);
                    SetItem_Lose(listX2Object[3]);
                }
                if (itemID == 3)
                {
                    SetItem_Win(listX2Object[2]);
                    SetItem_Win(listX2Object[1]);
                    SetItem_Lose(listX2Object[0]);
                }
            }
        }

        /// <summary>
        /// Opens an item with the win sprite and removes its click listener so a revealed item
        /// cannot start another pick.
        /// </summary>
        void SetItem_Win(X2ItemObject obj)
        {
            obj.Open();
            obj.ImgItem.sprite = SprMiniItem1;
            obj.GetComponent<Button>().onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Same as SetItem_Win but with the lose sprite.
        /// </summary>
        void SetItem_Lose(X2ItemObject obj)
        {
            obj.Open();
            obj.ImgItem.sprite = SprMiniItem2;
            obj.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
}

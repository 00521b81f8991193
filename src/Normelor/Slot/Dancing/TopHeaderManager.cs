/*
 * Keeps the slot header's balance text current and opens the statistics, history and settings
 * screens from its buttons. While the header is enabled, it listens to
 * GameManager.OnGetAccountInfo and animates the balance in. Show and the ShowUpdate methods set
 * the balance directly from an account model. Most paths prefer NormelorBalance when it is
 * positive and fall back to Balance.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Normelor.Slot.Dancing {
    public class TopHeaderManager : BSingleton<TopHeaderManager> {
        public TextNumberHelper TxtNormelorNumber;
        public TextNumberHelper TxtJackpot;
        public Button BtnStatistic;
        public Button BtnHistory;
        public Button BtnSetting;
        // Use this for initialization
        void Start() {
            BtnStatistic.onClick.AddListener(OnClickJackpot);
            BtnHistory.onClick.AddListener(OnClickHistory);
            BtnSetting.onClick.AddListener(OnClickSetting);
        }
        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable means a hidden or destroyed header is
        /// not called back.
        /// </summary>
        void OnEnable() {
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
        }
        void OnDisable() {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
        }
        /// <summary>
        /// With NormelorBalance 0 and Balance 300, the text animates to 300; if both are 0 or less,
        /// the text stays unchanged.
        /// </summary>
        void OnGetAccountInfo() {
            if(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance > 0) {
                TxtNormelorNumber.StartSetValueWithDelay(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance, 2);
            } else if(BDontDestroySingleton<GameManager>.Instance.AccountInfo.Balance > 0) {
                TxtNormelorNumber.StartSetValueWithDelay(BDontDestroySingleton<GameManager>.Instance.AccountInfo.Balance, 2);
            }
        }
        public void Show() {
            ShowUpdateAccountInfo(SlotManager<DancingManager>.Instance.AccountInfo);
        }

        public void ShowUpdateAccountInfo(AccountModel info) {
            if(info == null) {
                return;
            }
            // Uses the passed model rather than GameManager's account; a result of 0 or less
            // leaves the text as it was.
            long money = info.NormelorBalance <= 0 ? info.Balance : info.NormelorBalance;
            if(money > 0) {
                TxtNormelorNumber.SetTo(money);
            }
        }
        public void ShowUpdateAccountInfoJoinGame(AccountModel info) {
            if(info == null) {
                return;
            }
            // Here info only stops a null call; the value comes from GameManager's NormelorBalance
            // with no fallback and is set even when zero.
            TxtNormelorNumber.SetTo(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance);

        }
        public void SetNormelorNumber(long value) {
            TxtNormelorNumber.SetTo(value);
        }

        public void OnClickSetting() {
            SlotManager<DancingManager>.Instance.Container.PanelSetting.SetActive(true);
        }
        public void OnClickJackpot() {
            BSingleton<MenuManager>.Instance.Call_One_Statistic(1, -1);
        }
        public void OnClickHistory() {
            BSingleton<MenuManager>.Instance.Call_One_History(1);
        }
    }
}

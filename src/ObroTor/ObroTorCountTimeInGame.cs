/*
 * Idle timer for the game screen. OnAction resets the elapsed time and starts counting.
 * MainActor.Shot calls it, and so does a click or Space while the shop check passes. After 120
 * seconds without action, a non-viewer who is connected gets a 10-second countdown popup whose
 * callback leaves the room. A disconnected player's timer simply restarts. Setup must run before a
 * timeout can occur, because Update then reads the game logic's main actor.
 */
using DG.Tweening;
using UnityEngine;

namespace ObroTor
{
    public class ObroTorCountTimeInGame : MonoBehaviour
    {
        private BancaGameLogic bancaGamelogic;
        /// <summary>
        /// Assigned in Awake, so the most recently awakened instance is the one MainActor.Shot
        /// reaches.
        /// </summary>
        public static ObroTorCountTimeInGame _instance;
        [SerializeField]
        private float time;
        private bool isCountTime = false;
        [SerializeField]
        private float timeViewer;
        private bool isBuyMoney = false;
        private void Awake()
        {
            _instance = this;
        }

        public ObroTorCountTimeInGame Setup(BancaGameLogic bancaGameLogic)
        {
            this.bancaGamelogic = bancaGameLogic;
            return this;
        }
        public void OnAction()
        {
            time = 0;
            isCountTime = true;
        }
        public void StartCountTimeViewer()
        {
            timeViewer = 0;
            isBuyMoney = false;
        }

        /// <summary>
        /// client 
        /// khi thời gian dự hết lượt huya target
        /// </summary>
        public void HandleEndTurnTargetClient()
        {
            bancaGamelogic.HandleEndTurnTargetClient();
        }

        private void Update()
        {
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                // While CheckStatusShowShop returns true, a mouse press or holding Space counts as
                // activity and resets the timer.
                if (Singleton<UIManager>.Instance.PopupPanel.CheckStatusShowShop())
                {
                    if (Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space))
                    {
                        OnAction();
                    }
                }

                if (!isCountTime) return;
                time += Time.deltaTime;
                // isCountTime is cleared first, so each timeout acts once. A viewer's timer stops
                // here with no popup until the next OnAction.
                if (time >= 120)
                {
                    isCountTime = false;
                    if (!bancaGamelogic.mainActor.ActorProperties.isViewer)
                    {
                        if (MyNetworkManager.Inst.IsConnecting)
                        {
                            Singleton<UIManager>.Instance.PopupPanel.ShowCountDownPopup("bạn có muốn tiếp tục chơi", 10, ExitGame, null);
                        }
                        else
                        {
                            OnAction();
                        }
                    }
                }
            }
        }
        private void ShowShop()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
        private void ExitGame()
        {
            SendRequest.MST_Client_Leave_Room();
        }
    }
}

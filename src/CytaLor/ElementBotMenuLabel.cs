/*
 * On start, calls Init on Constant if an instance exists and stretches its RectTransform to the
 * canvas size. Its button handlers each open a ScreenManager popup.
 */
using UnityEngine;

namespace CytaLor
{
    public class ElementBotMenuLabel : MonoBehaviour
    {

        void Start()
        {
            if (Constant.instance != null)
            {
                Constant.instance.Init();
            }

            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Constant.canvasWidth, Constant.canvasHeight);
        }

        /// <summary>
        /// The shop opens locked while the menu's lobby type is NONE, and unlocked for any other
        /// lobby type.
        /// </summary>
        public void ShowShop()
        {
            if(ScreenManager.getInst().menuPanel.lobbyType == LOBBY_TYPE.NONE)
            {
                ScreenManager.getInst().ShowShopPopup(STATE_SHOP.LOCK);
            }
            else
            {
                ScreenManager.getInst().ShowShopPopup(STATE_SHOP.UNLOCK);
            }
        }

        public void ShowRank()
        {
            ScreenManager.getInst().ShowRankPopup();
        }

        public void ShowHistory()
        {
            ScreenManager.getInst().ShowHistoryPopup();
        }

        public void ShowHelp()
        {
            ScreenManager.getInst().ShowHelpPopup();
        }
    }
}

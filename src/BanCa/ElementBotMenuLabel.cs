/*
 * Bottom menu bar whose buttons open the shop, rank, history and help popups through
 * ScreenManager. On Start it sizes its RectTransform to the canvas dimensions held in Constant.
 */
using UnityEngine;
using UnityEngine.UI;
using BanCa.SKXoc;
using Spine.Unity.Examples;
using Int = System.Int32;
using Time = UnityEngine.Time;
using STATE_NETWORK = NetworkIndicatorController.STATE_NETWORK;

namespace BanCa
{
    public class ElementBotMenuLabel : MonoBehaviour
    {   
      
        void Start()
        {
            if (Constant.instance != null)
            {
                // Init runs first so that Constant.canvasWidth and canvasHeight are set before the
                // resize below.
                Constant.instance.Init();
            }

            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Constant.canvasWidth, Constant.canvasHeight);
        }

        public void ShowShop()
        {
            // The shop opens in LOCK state when no lobby type is selected, and in UNLOCK state
            // otherwise.
            if (ScreenManager.getInst().menuPanel.lobbyType == LOBBY_TYPE.NONE)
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

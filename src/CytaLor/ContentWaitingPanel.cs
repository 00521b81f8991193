/*
 * Holds the scene references for a waiting panel's content; ImportParentForWaitingPanel copies
 * them onto ScreenManager's shared waitingPanel. Its close button goes to that shared panel's
 * OnBack.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CytaLor
{
    public class ContentWaitingPanel : MonoBehaviour
    {
        public GameObject waitingPlayerObjects;
        public UpdateTimeForServer countTime;
        public Text lbMoney;
        public GameObject iconSearch;
        public GameObject  iconViewer;
        public Button btnClose;
        public Text roomText;
        // Use this for initialization
        void Start()
        {
            // ScreenManager is looked up on each click, so the click reaches whatever waitingPanel
            // is current at that moment.
            btnClose.onClick.AddListener(() => {
                ScreenManager.getInst().waitingPanel.OnBack();
            });
        }


    }
}

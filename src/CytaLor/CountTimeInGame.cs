using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The idle timer of a room: a player who does nothing for timeIdle seconds, or a viewer
    /// without money who buys none within timeViewer seconds, is told to leave (KICK_FOR_IDLE).
    /// </summary>
    public class CountTimeInGame : MonoBehaviour
    {
        public static CountTimeInGame instance;

        public float timeIdle = 180f;
        public float timeViewer = 60f;
        public bool isCountTime;
        public bool isBuyMoney;

        float countTime;
        bool isViewer;

        void Awake()
        {
            instance = this;
        }

        public void OnAction()
        {
            countTime = 0;
            isViewer = false;
            isCountTime = true;
        }

        public void StartCountTimeViewer()
        {
            countTime = 0;
            isViewer = true;
            isBuyMoney = false;
            isCountTime = true;
        }

        void Update()
        {
            if (!isCountTime)
            {
                return;
            }
            if (isViewer && isBuyMoney)
            {
                isCountTime = false;
                return;
            }
            countTime += Time.deltaTime;
            if (countTime >= (isViewer ? timeViewer : timeIdle))
            {
                isCountTime = false;
                ScreenManager.getInst().ShowCommandPopup("KICK_FOR_IDLE", COMMAND_SERVER.KICK_FOR_IDLE);
            }
        }
    }
}

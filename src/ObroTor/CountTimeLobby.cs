/*
 * A one-shot countdown. Once SetTime arms it, Update adds frame time until the given number of
 * seconds has passed, then drops any live connection and shows a timeout popup.
 */
using UnityEngine;

namespace ObroTor
{
    public class CountTimeLobby : MonoBehaviour
    {
        private float countTime;
        private bool isCountTime;
        private long existTime;
        // Use this for initialization
        public void SetTime(long existTime)
        {
            isCountTime = true;
            countTime = 0;
            this.existTime = existTime;
        }
        // Update is called once per frame
        void Update()
        {
            if (isCountTime)
            {
                countTime += Time.deltaTime;
                if (countTime >= existTime)
                {
                    if (MyNetworkManager.Inst.IsConnecting)
                    {
                        MyNetworkManager.Inst.Disconnect();
                    }
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("TIMEOUT_DISCONNECT"), COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.NONE);
                    // Disarms the countdown so that the disconnect and the popup happen only once
                    // per SetTime.
                    isCountTime = false;
                }
            }
        }
    }
}

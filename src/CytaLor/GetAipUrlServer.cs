using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// Finds the fish server's address: asks the web API for the logic server of this platform and
    /// server (test, alpha or live), then connects Photon to the address it answers.
    /// </summary>
    public class GetAipUrlServer : MonoBehaviour
    {
        public static GetAipUrlServer _instance;

        public SERVER_CONNECT serverConnect = SERVER_CONNECT.NORMELOR;

        void Awake()
        {
            _instance = this;
        }

        public void SetServer(SERVER_CONNECT server)
        {
            serverConnect = server;
        }

        public void GetUrlServer()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetIPServer(AppUtils.GetCodePlatform(), serverConnect, CallBackGetUrlServer);
        }

        void CallBackGetUrlServer(ResponseData responseData)
        {
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NOT_CONNECT_AUTHEN_SERVER))
            {
                ScreenManager.getInst().HiddenLoadingScreen();
                return;
            }
            IpServerResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<IpServerResponse>(responseData.data);
            PhotonServer.Instance.CONNECTION_STRING = response.Ip;
            PhotonServer.Instance.Connect();
        }
    }
}

/*
 * Gives the rest of the game one lazily created access point to the network component. The Inst
 * getter builds the single instance on first read, and each public member forwards straight to the
 * IMyNetwork it looked up then, so connect, callback, send and disconnect calls all reach that
 * same component.
 */
namespace ObroTor
{
    internal sealed class MyNetworkManager
    {
        private static MyNetworkManager _inst;

        private IMyNetwork myNetwork;

        /// <summary>
        /// Requires the main application object to exist and carry a ObroTorPhotonServer when
        /// Inst is first read. Otherwise myNetwork is null and every call throws.
        /// </summary>
        private MyNetworkManager()
        {
            myNetwork = ObroTorMainApplication.getInst().gameObject.GetComponent<ObroTorPhotonServer>();
        }

        public static MyNetworkManager Inst
        {
            get
            {
                // The component lookup runs on the first read only; later reads reuse the stored
                // instance and its stored myNetwork reference.
                if (_inst == null)
                {
                    _inst = new MyNetworkManager();
                }
                return _inst;
            }
        }

        public bool IsConnecting => myNetwork.IsConnecting();

        public void ChangeConnectString(string connectString)
        {
            myNetwork.ChangeConnectString(connectString);
        }

        public void Connect()
        {
            myNetwork.HandleConnect();
        }

        public void SetActionAfterConnect(System.Action handleConnect)
        {
            myNetwork.SetConnectCallback(handleConnect);
        }

        public void Disconnect()
        {
            myNetwork.HandleDisconnect();
        }

        public void SendMessage(REQUEST_CODE requestCode, System.Collections.Generic.Dictionary<byte, object> msgData, bool sendReliable = false)
        {
            myNetwork.SendMsg(requestCode, msgData, sendReliable);
        }
    }
}

// In-process stand-in for the Photon client library (ExitGames.Client.Photon): there is no socket. A peer
// connects to the game-server stand-in registered for its application name (PhotonPeer.Servers); the
// operations it sends reach that server, and the server's responses, events and status changes are queued
// and handed to the listener by Service(), as Photon does.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol { Udp = 0, Tcp = 1, WebSocket = 4, WebSocketSecure = 5 }
    public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

    public enum StatusCode
    {
        SecurityExceptionOnConnect = 1022,
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        Exception = 1026,
        SendError = 1030,
        ExceptionOnReceive = 1039,
        TimeoutDisconnect = 1040,
        DisconnectByServer = 1041,
        DisconnectByServerUserLimit = 1042,
        DisconnectByServerLogic = 1043
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        /// <summary>A missing parameter reads as null.</summary>
        public object this[byte parameterCode]
        {
            get { object value; return Parameters.TryGetValue(parameterCode, out value) ? value : null; }
            set { Parameters[parameterCode] = value; }
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte key]
        {
            get { object value; return Parameters.TryGetValue(key, out value) ? value : null; }
            set { Parameters[key] = value; }
        }
    }

    /// <summary>The server side of a peer (the game-server stand-in implements it).</summary>
    public interface IPhotonServer
    {
        /// <summary>Whether the server takes the connection.</summary>
        bool Connect(PhotonPeer peer);
        void OnOperation(PhotonPeer peer, byte operationCode, Dictionary<byte, object> parameters);
        void Disconnect(PhotonPeer peer);
    }

    public class PhotonPeer
    {
        /// <summary>The game servers by application name.</summary>
        public static readonly Dictionary<string, IPhotonServer> Servers = new Dictionary<string, IPhotonServer>();

        readonly IPhotonPeerListener listener;
        readonly Queue<Action> incoming = new Queue<Action>();
        IPhotonServer server;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
            UsedProtocol = protocolType;
        }

        public ConnectionProtocol UsedProtocol { get; private set; }
        public string ServerAddress { get; private set; }
        public string AppName { get; private set; }
        public bool Connected { get { return server != null; } }

        public bool Connect(string serverAddress, string applicationName)
        {
            ServerAddress = serverAddress;
            AppName = applicationName;
            IPhotonServer target;
            lock (Servers) Servers.TryGetValue(applicationName ?? string.Empty, out target);
            if (target == null || !target.Connect(this))
            {
                Enqueue(() => listener.OnStatusChanged(StatusCode.ExceptionOnConnect));
                return true;
            }
            server = target;
            Enqueue(() => listener.OnStatusChanged(StatusCode.Connect));
            return true;
        }

        public void Disconnect()
        {
            if (server == null) return;
            var s = server;
            server = null;
            s.Disconnect(this);
            Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
        }

        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (server == null) return false;
            // The server handles the operation at once, inside this call, and sendReliable is
            // ignored. Photon instead queues outgoing operations until Service or
            // SendOutgoingCommands sends them.
            server.OnOperation(this, customOpCode, customOpParameters);
            return true;
        }

        /// <summary>Hands the queued responses, events and status changes to the listener.</summary>
        public void Service()
        {
            while (true)
            {
                Action next;
                lock (incoming)
                {
                    if (incoming.Count == 0) return;
                    next = incoming.Dequeue();
                }
                next();
            }
        }

        // Called by the server stand-in.
        public void SendResponse(OperationResponse response) { Enqueue(() => listener.OnOperationResponse(response)); }
        public void SendEvent(EventData eventData) { Enqueue(() => listener.OnEvent(eventData)); }
        public void DropByServer(StatusCode reason)
        {
            server = null;
            Enqueue(() => listener.OnStatusChanged(reason));
        }

        void Enqueue(Action action) { lock (incoming) incoming.Enqueue(action); }
    }
}

/*
 * Defines the network contract: connect, disconnect, send keyed requests, register a post-connect
 * callback and report connection state.
 */
using System;
using System.Collections.Generic;

namespace ObroTor
{
    public interface IMyNetwork
    {
        void HandleConnect();
        void HandleDisconnect();
        /// <summary>
        /// Payload fields are keyed by byte, and sendReliable stays false unless the caller passes
        /// true.
        /// </summary>
        void SendMsg(REQUEST_CODE requestCode, Dictionary<byte, object> msgData, bool sendReliable = false);
        void SetConnectCallback(Action afterConnect);
        bool IsConnecting();
        void ChangeConnectString(string connectString);
    }
}

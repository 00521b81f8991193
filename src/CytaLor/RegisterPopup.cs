/*
 * Registers an account: the entered name and passwords are checked, the connector's authentication
 * cookie is read, the credentials are stored on MainPlayerInfo, and a register request with the
 * name and cookie is sent over the Photon connection, connecting first when needed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace CytaLor
{
    public class RegisterPopup : MonoBehaviour
    {
        public InputField usernameInput;
        public InputField passwordInput;
        public InputField passwordAgainInput;
        public void ClickRegister()
        {
            string username = usernameInput.text;
            string password = passwordInput.text;
            string password2 = passwordAgainInput.text;
            if (!ValidateInput(username, password, password2))
            {
                // A failed check shows the format error popup and sends nothing.
                ScreenManager.getInst().ShowCommandPopup("INCORRECT_REGISTER_FORMAT", COMMAND_SERVER.LOGIN_ERROR);
                return;
            }
            RegisterProcess(username, password);
        }

        public void RegisterProcess(string username, string password)
        {
            ScreenManager.getInst().ShowLoadingScreen();
            GetCookie(username, password, delegate (string cookie)
            {
                
                // An empty cookie, from a connector with no cookie or no value, ends the flow here
                // with nothing sent.
                if (cookie.Equals(string.Empty))
                {
                    return;
                }
                MainPlayerInfo._instance.username = username;
                MainPlayerInfo._instance.password = password;

                    // When not connected, the request is set as the connect callback, so it is
                    // sent only once that callback fires after Connect.
                    if (!Singleton<PhotonServer>.Instance.isConnect)
                    {
                        ScreenManager.getInst().ShowLoadingScreen();
                        Singleton<PhotonServer>.Instance.setCallbackConnect(() =>
                        {
                            this.RequestRegister(username, cookie);
                        });
                        Singleton<PhotonServer>.Instance.Connect();
                    }
                    else if (Singleton<PhotonServer>.Instance.isConnect)
                    {
                        ScreenManager.getInst().ShowLoadingScreen();
                        this.RequestRegister(username, cookie);
                    }
            });
        }

        /// <summary>
        /// The callback runs at once with the current cookie value; a null cookie or null value
        /// becomes an empty string.
        /// </summary>
        public void GetCookie(string username, string password, System.Action<string> callback)
        {
            ScreenManager.getInst().ShowLoadingScreen();
            var cookie = GameManager.Instance.Connector.AuthenCookie;
            callback(cookie == null || cookie.Value == null ? string.Empty : cookie.Value);
        }

        /// <summary>
        /// Trimming applies only to these checks: both passwords must pass the password rule and
        /// match after trimming, while ClickRegister still passes the untrimmed text on.
        /// </summary>
        bool ValidateInput(string name, string pass, string pass2)
        {

            name = name.Trim();
            pass = pass.Trim();
            pass2 = pass2.Trim();
            if (!AppUtils.ValidateUsername(name) || !AppUtils.ValidatePassword(pass) || !AppUtils.ValidatePassword(pass2) || pass != pass2)
            {
                return false;
            }
            return true;
        }
        public void RequestRegister(string name, string cookie)
        {
            // Keys 1 to 4 carry name, cookie, platform code as int and merchant; the password is
            // not part of this request.
            var sendData = new Dictionary<byte, object>();
            sendData[1] = name;
            sendData[2] = cookie;
            sendData[3] = (int)AppUtils.GetCodePlatform();
            sendData[4] = Config.Merchant;
            SendRequest.getInst().MST_Client_Register(sendData);
            
        }
    }
}

/*
 * Drives the registration form. ClickRegister checks the three inputs and either shows a format
 * error or starts RegisterProcess. RegisterProcess shows a loading screen and asks GetCookie for a
 * cookie. In the callback it stores the credentials on MainPlayerInfo, connects to the Photon
 * server if needed, and then sends the register request with the username and cookie.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BanCa
{
public class RegisterPopup : MonoBehaviour
{
    public InputField usernameInput;
    public InputField passwordInput;
    public InputField passwordAgainInput;


	public RegisterPopup ()
	{

	}

	public void ClickRegister ()
	{
		var username = usernameInput.text;
		var password = passwordInput.text;
		var password2 = passwordAgainInput.text;
        // ValidateInput checks trimmed copies, but the text is passed on exactly as typed.
        if (!ValidateInput(username, password, password2))
        {
            ScreenManager.getInst().ShowCommandPopup(("INCORRECT_REGISTER_FORMAT"), COMMAND_SERVER.LOGIN_ERROR);
            return;
        }

        RegisterProcess(username, password);
	}

    public void RegisterProcess(string username, string password)
    {
        ScreenManager.getInst().ShowLoadingScreen(null, "");
        GetCookie(username, password, (cookie) => //=====> lay dc cookie
        {
            // An empty cookie ends the flow here, and no register request is sent.
            if (cookie.Equals(""))
            {
                return;
            }
            else
            {
                MainPlayerInfo._instance.username = username;
                MainPlayerInfo._instance.password = password;
                if (!Singleton<PhotonServer>.Instance.isConnect)
                {
                    ScreenManager.getInst().ShowLoadingScreen(null, "");
                    // The callback is registered before Connect, so RequestRegister runs once the
                    // connection completes and not before.
                    Singleton<PhotonServer>.Instance.setCallbackConnect(() =>
                    {
                        RequestRegister(username, cookie);//goi dang ky server
                    });
                    Singleton<PhotonServer>.Instance.Connect();
                }
                else
                {
                    if (Singleton<PhotonServer>.Instance.isConnect)
                    {
                        ScreenManager.getInst().ShowLoadingScreen(null, "");
                        RequestRegister(username, cookie);//goi dang ky server
                    }

                }
            }
        });
    }


    public void GetCookie (string username, string password, Action<string> callback){
        ScreenManager.getInst().ShowLoadingScreen(null, "");
    }

    /// <summary>
    /// All four checks must pass: a valid name, both passwords valid, and the two passwords equal
    /// after trimming. For example, "abc " and "abc" count as equal.
    /// </summary>
    bool ValidateInput(string name, string pass, string pass2)
    {
        name = name.Trim();
        pass = pass.Trim();
        pass2 = pass2.Trim();
        if (AppUtils.ValidateUsername(name) && AppUtils.ValidatePassword(pass) && AppUtils.ValidatePassword(pass2) && pass == pass2)
        {
            return true;
        }
        return false;
    }

    public void RequestRegister(string name, string cookie)
    {
        // The request fields use byte keys 1 to 4: name, cookie, platform code and merchant, with
        // the last two sent as ints.
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data[(byte)1] = name;
        data[(byte)2] = cookie;
        data[(byte)3] = (int)AppUtils.GetCodePlatform();
        data[(byte)4] = (int)Config.Merchant;
        SendRequest.getInst().MST_Client_Register(data);
    }
}
}

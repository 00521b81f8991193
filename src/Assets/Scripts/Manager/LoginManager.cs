using Assets.Scripts.Model;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login screen: sends the user name, password and, once the server asks for it, the captcha
/// through Connector.Login; shows the messages of the login and the captcha image; takes the OTP
/// when the account logs in with one.
/// </summary>
public class LoginManager : BSingleton<LoginManager>
{
    public InputField TxtUserName;
    public InputField TxtPassword;
    public InputField TxtCaptcha;
    public RawImage ImgCaptcha;
    public GameObject PanelCaptcha;
    public Button BtnLogin;
    public Text TxtMessage;
    public GameObject PanelOtp;
    public InputField TxtOtp;
    public Button BtnOtp;

    private void Start()
    {
        if (BtnLogin != null) BtnLogin.onClick.AddListener(Login);
        if (BtnOtp != null) BtnOtp.onClick.AddListener(SendOtp);
    }

    public void Login()
    {
        SetMessage(string.Empty);
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.Login(TxtUserName.text, TxtPassword.text, TxtCaptcha != null ? TxtCaptcha.text : string.Empty);
    }

    public void SetMessage(string message)
    {
        if (TxtMessage != null) TxtMessage.text = message;
        if (!string.IsNullOrEmpty(message)) Debug.Log(message);
    }

    public void setCaptchaTexture(Texture2D texture)
    {
        if (ImgCaptcha != null) ImgCaptcha.texture = texture;
        if (PanelCaptcha != null) PanelCaptcha.SetActive(true);
        if (TxtCaptcha != null) TxtCaptcha.text = string.Empty;
    }

    public void ShowOtp()
    {
        if (PanelOtp != null) PanelOtp.SetActive(true);
    }

    /// <summary>
    /// The OTP answer carries the account as the login does; an account with no id is a refused code.
    /// </summary>
    public void SendOtp()
    {
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.LoginOTP(TxtOtp.text, "1", response =>
        {
            var result = JsonConvert.DeserializeObject<AccountModel>(response.DataAsText);
            if (result == null || result.AccountID == 0)
            {
                SetMessage(result != null ? result.Message : response.DataAsText);
                GameManager.Instance.LoginFail();
                return;
            }
            GameManager.Instance.Connector.SetCookie(response);
            GameManager.Instance.AccountInfo = result;
            if (PanelOtp != null) PanelOtp.SetActive(false);
            GameManager.Instance.LoginOK();
        });
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sign-up panel (MenuManager.PanelRegister): sends the new account through Connector.Register
/// with the captcha it shows, and shows the server's answer when the sign-up fails.
/// </summary>
public class RegisterManager : MonoBehaviour
{
    public InputField TxtUserName;
    public InputField TxtPassword;
    public InputField TxtCaptcha;
    public RawImage ImgCaptcha;
    public Button BtnRegister;
    public Text TxtMessage;

    private void OnEnable()
    {
        ReCaptcha();
    }

    private void Start()
    {
        if (BtnRegister != null) BtnRegister.onClick.AddListener(Register);
    }

    public void Register()
    {
        SetMessage(string.Empty);
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.Register(TxtUserName.text, TxtPassword.text, TxtCaptcha.text, () => gameObject.SetActive(false));
    }

    public void SetMessage(string message)
    {
        if (TxtMessage != null) TxtMessage.text = message;
    }

    public void ReCaptcha()
    {
        if (GameManager.Instance == null || GameManager.Instance.Connector == null) return;
        GameManager.Instance.Connector.GetCaptchaPortal(texture =>
        {
            if (ImgCaptcha != null) ImgCaptcha.texture = texture;
        });
    }
}

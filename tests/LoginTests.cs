/*
 * Covers login outcomes through the Portal: success, a wrong password, no server, a captcha after
 * repeated failures, OTP and logout. p.LoginSuccess counts completed logins. The tests check
 * Connector's IsLogin and AuthenCookie, and which login panels are shown or hidden.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void RightPasswordLogsInAndLoadsTheAccount()
        {
            using (var p = new Portal())
            {
                // No chat panel, from an earlier test either.
                typeof(ChatContend).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                p.Login("player1", "123456");
                var account = GameManager.Instance.AccountInfo;
                Assert.Equal("player1", account.UserName);
                Assert.Equal(50000, account.NormelorBalance);
                // Exactly one completed login, and the session cookie is set.
                Assert.Equal(1, p.LoginSuccess);
                Assert.True(GameManager.Instance.Connector.IsLogin);
                Assert.False(string.IsNullOrEmpty(GameManager.Instance.Connector.AuthenCookie.Value));
                Assert.False(p.Scene.Login.gameObject.activeSelf);
                // The account info is expected to load once after login.
                Assert.True(Host.RunUntil(() => p.AccountInfo == 1));
                // The chat hub connects and joins its notice channel with no chat panel open.
                Assert.True(Host.RunUntil(() => GameManager.Instance.ChatHub.State == BestHTTP.SignalR.ConnectionStates.Connected));
                // Lets the hub run a few more frames; any exception logged during that time would
                // appear in p.Errors.
                Host.Run(10);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void WrongPasswordShowsTheServerMessageAndFails()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "654321");
                Assert.Equal("Tài khoản hoặc mật khẩu không đúng", p.Scene.Game.Message.TxtMessage.text);
                Assert.True(p.Scene.Game.Message.gameObject.activeSelf);
                Assert.Equal(0, p.LoginSuccess);
                Assert.False(GameManager.Instance.Connector.IsLogin);
                // After a failed login AccountInfo is still an object, but an empty one whose
                // AccountID is 0.
                Assert.Equal(0, GameManager.Instance.AccountInfo.AccountID);
                Assert.True(p.Scene.Login.gameObject.activeSelf);
            }
        }

        [Fact]
        public void NoServerShowsTheConnectionMessageOnTheLoginScreen()
        {
            using (var p = new Portal(serverUp: false))
            {
                p.Login("player1", "123456");
                Assert.Equal("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!", p.Scene.Login.TxtMessage.text);
                Assert.False(GameManager.Instance.Connector.IsLogin);
                Assert.Equal(0, p.LoginSuccess);
            }
        }

        [Fact]
        public void AfterRepeatedFailuresTheCaptchaIsShownAndMustBeAnswered()
        {
            using (var p = new Portal())
            {
                // Three bad passwords in a row for player2 are expected to bring up the captcha
                // panel, whose image is 86 pixels wide.
                for (int i = 0; i < 3; i++) p.Login("player2", "bad");
                Assert.True(Host.RunUntil(() => p.Scene.Login.PanelCaptcha.activeSelf));
                Assert.Equal(86, ((Texture2D)p.Scene.Login.ImgCaptcha.texture).width);

                p.Login("player2", "abc123", "0000");
                Assert.Equal(0, p.LoginSuccess);
                // A wrong captcha fails even with the right password, and it clears the captcha
                // field.
                Assert.True(Host.RunUntil(() => p.Scene.Login.TxtCaptcha.text == string.Empty));

                var key = (string)typeof(Assets.Scripts.Server.Connector).GetField("_captcha", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameManager.Instance.Connector);
                // The right answer comes from the server's CaptchaText for the key Connector is
                // holding.
                p.Login("player2", "abc123", p.Server.CaptchaText(key));
                Assert.Equal(1, p.LoginSuccess);
                Assert.Equal("player2", GameManager.Instance.AccountInfo.UserName);
            }
        }

        [Fact]
        public void OtpAccountLogsInOnlyWithTheSentCode()
        {
            using (var p = new Portal())
            {
                p.Login("otpuser", "123456");
                Assert.True(p.Scene.Login.PanelOtp.activeSelf);
                Assert.Equal(0, p.LoginSuccess);

                p.Scene.Login.TxtOtp.text = "000000";
                // A wrong code gets a refusal message once the loading overlay closes.
                p.Scene.Login.BtnOtp.onClick.Invoke();
                Assert.True(Host.RunUntil(() => !p.Scene.Game.Loading.activeSelf));
                Assert.Equal("Mã OTP không đúng", p.Scene.Login.TxtMessage.text);

                // Logging in again is needed before the code the server sent for otpuser can be
                // used.
                p.Login("otpuser", "123456");
                p.Scene.Login.TxtOtp.text = p.Server.SentOtp("otpuser");
                p.Scene.Login.BtnOtp.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.LoginSuccess == 1));
                Assert.True(GameManager.Instance.Connector.IsLogin);
                Assert.False(p.Scene.Login.PanelOtp.activeSelf);
            }
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                GameManager.Instance.Connector.Logout();
                Assert.False(GameManager.Instance.Connector.IsLogin);
                Assert.Equal(string.Empty, GameManager.Instance.Connector.AuthenCookie.Value);
                Host.Run(50);
                var balance = GameManager.Instance.AccountInfo.NormelorBalance;
                // -1 marks the local balance, so a reply reaching the client after logout would
                // show up as an overwritten value.
                GameManager.Instance.AccountInfo.NormelorBalance = -1;
                GameManager.Instance.Connector.GetAccountInfo();
                Host.Run(50);
                // After Logout, GetAccountInfo must leave the marked balance unchanged.
                Assert.Equal(-1, GameManager.Instance.AccountInfo.NormelorBalance);
            }
        }
    }
}

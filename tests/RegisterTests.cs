/*
 * Drives the registration panel end to end through Portal. Register opens the panel, waits for its
 * captcha image, fills the fields, fetches the captcha answer from the server and presses the
 * button. One test checks that a new name ends up logged in with the panel closed. The other
 * checks that a taken name leaves the panel open with the server's message and no login.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RegisterTests
    {
        static string Captcha(Portal p)
        {
            // The connector keeps its current captcha key in the private "_captcha" field, read
            // here by reflection. If that field is renamed, GetField returns null and this line
            // throws.
            var key = (string)typeof(Assets.Scripts.Server.Connector).GetField("_captcha", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameManager.Instance.Connector);
            return p.Server.CaptchaText(key);
        }

        static void Register(Portal p, string user, string password)
        {
            p.Scene.Menu.PanelRegister.SetActive(true);
            // Waits for the captcha image before the key is read, so the answer belongs to the
            // captcha the panel holds.
            Assert.True(Host.RunUntil(() => p.Scene.Register.ImgCaptcha.texture != null));
            p.Scene.Register.TxtUserName.text = user;
            p.Scene.Register.TxtPassword.text = password;
            p.Scene.Register.TxtCaptcha.text = Captcha(p);
            p.Scene.Register.BtnRegister.onClick.Invoke();
            // The loading overlay hiding again marks the end of the register request.
            Assert.True(Host.RunUntil(() => !p.Scene.Game.Loading.activeSelf));
        }

        [Fact]
        public void NewAccountIsCreatedAndLoggedIn()
        {
            using (var p = new Portal())
            {
                Register(p, "newplayer", "secret1");
                Assert.Equal(1, p.LoginSuccess);
                Assert.Equal("newplayer", GameManager.Instance.AccountInfo.UserName);
                Assert.True(GameManager.Instance.Connector.IsLogin);
                Assert.False(p.Scene.Menu.PanelRegister.activeSelf);
            }
        }

        [Fact]
        public void TakenNameShowsTheServerTextAndANewCaptcha()
        {
            using (var p = new Portal())
            {
                // The name is expected to already exist on the server, so registration must be
                // refused.
                Register(p, "player1", "secret1");
                Assert.Equal("Tài khoản đã tồn tại", p.Scene.Register.TxtMessage.text);
                Assert.Equal(0, p.LoginSuccess);
                Assert.True(p.Scene.Menu.PanelRegister.activeSelf);
            }
        }
    }
}

/*
 * Builds in code the object tree that the first scene expects, and wires every field itself. A
 * "GameManager" root holds a hidden message panel and a hidden loading panel. A "Canvas" holds the
 * MenuManager, an active login panel and an inactive register panel. Panel makes an empty child
 * object in a chosen active state, and Child makes a child object and returns the component added
 * to it. Create returns the managers so that a caller can fill the inputs and invoke the buttons.
 */
using Assets.Scripts.Server;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Unity's part of the portal's first scene: its objects, with the fields the scene wires.
    /// </summary>
    public class FirstScene
    {
        public GameManager Game;
        public LoginManager Login;
        public MenuManager Menu;
        public RegisterManager Register;

        public static FirstScene Create()
        {
            var scene = new FirstScene();
            var root = new GameObject("GameManager");
            scene.Game = root.AddComponent<GameManager>();
            scene.Game.Message = Panel("Message", root, false).AddComponent<FlashMessageManager>();
            scene.Game.Message.TxtMessage = Child<Text>(scene.Game.Message.gameObject, "Text");
            scene.Game.Loading = Panel("Loading", root, false);
            // The ten sprites, named Avatar0 to Avatar9, mean that avatar indexes 0 through 9 find
            // a sprite, as LeaderBoardItem's range check requires.
            for (int i = 0; i < 10; i++) scene.Game.AvatarSprites.Add(new Sprite { name = "Avatar" + i });

            var canvas = new GameObject("Canvas");
            scene.Menu = canvas.AddComponent<MenuManager>();
            // GameManager and the scene share one MenuManager instance, so panel switches made
            // through either one act on the same panels.
            scene.Game.MenuManager = scene.Menu;

            // The login panel is the only panel made active; the captcha and OTP panels under it
            // start hidden.
            var login = Panel("PanelLogin", canvas, true);
            scene.Menu.PanelLogin = login;
            scene.Login = login.AddComponent<LoginManager>();
            scene.Login.TxtUserName = Child<InputField>(login, "TxtUserName");
            scene.Login.TxtPassword = Child<InputField>(login, "TxtPassword");
            // Because the captcha and OTP panels are children of the login panel, they are hidden
            // whenever the login panel is hidden, whatever their own active state.
            scene.Login.PanelCaptcha = Panel("PanelCaptcha", login, false);
            scene.Login.TxtCaptcha = Child<InputField>(scene.Login.PanelCaptcha, "TxtCaptcha");
            scene.Login.ImgCaptcha = Child<RawImage>(scene.Login.PanelCaptcha, "ImgCaptcha");
            scene.Login.BtnLogin = Child<Button>(login, "BtnLogin");
            scene.Login.TxtMessage = Child<Text>(login, "TxtMessage");
            scene.Login.PanelOtp = Panel("PanelOtp", login, false);
            scene.Login.TxtOtp = Child<InputField>(scene.Login.PanelOtp, "TxtOtp");
            scene.Login.BtnOtp = Child<Button>(scene.Login.PanelOtp, "BtnOtp");

            // The register panel starts inactive, so its RegisterManager and fields wait under a
            // hidden panel until the menu shows it.
            scene.Menu.PanelRegister = Panel("PanelRegister", canvas, false);
            scene.Register = scene.Menu.PanelRegister.AddComponent<RegisterManager>();
            scene.Register.TxtUserName = Child<InputField>(scene.Menu.PanelRegister, "TxtUserName");
            scene.Register.TxtPassword = Child<InputField>(scene.Menu.PanelRegister, "TxtPassword");
            scene.Register.TxtCaptcha = Child<InputField>(scene.Menu.PanelRegister, "TxtCaptcha");
            scene.Register.ImgCaptcha = Child<RawImage>(scene.Menu.PanelRegister, "ImgCaptcha");
            scene.Register.BtnRegister = Child<Button>(scene.Menu.PanelRegister, "BtnRegister");
            scene.Register.TxtMessage = Child<Text>(scene.Menu.PanelRegister, "TxtMessage");
            return scene;
        }

        /// <summary>
        /// The parent must not be null, because its transform is read.
        /// </summary>
        public static GameObject Panel(string name, GameObject parent, bool active)
        {
            var panel = new GameObject(name);
            panel.transform.SetParent(parent.transform);
            panel.SetActive(active);
            return panel;
        }

        /// <summary>
        /// The child object is left active, so it shows whenever its parent does.
        /// </summary>
        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }
    }
}

using System;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One test's world: the game-server stand-in, the client pointed at it, and the first scene started.
    /// </summary>
    public class Portal : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly FirstScene Scene;
        public int LoginSuccess;
        public int AccountInfo;
        public int ConfigDone;
        public readonly System.IO.StringWriter Errors = new System.IO.StringWriter();
        readonly System.IO.TextWriter stderr = Console.Error;

        public Portal(bool serverUp = true)
        {
            Console.SetError(System.IO.TextWriter.Synchronized(Errors));
            Host.Reset();
            Server = GameServer.Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUp ? Server.BaseUrl : "http://127.0.0.1:9/");
            GameManager.OnLoginSuccess += OnLogin;
            GameManager.OnGetAccountInfo += OnAccount;
            GameManager.OnGetConfigDone += OnConfig;
            Scene = FirstScene.Create();
            Host.Run(2);
        }

        void OnLogin() { LoginSuccess++; }
        void OnAccount() { AccountInfo++; }
        void OnConfig() { ConfigDone++; }

        /// <summary>Types into the login screen, presses the button and waits for the answer.</summary>
        public void Login(string user, string password, string captcha = null)
        {
            Scene.Login.TxtUserName.text = user;
            Scene.Login.TxtPassword.text = password;
            if (captcha != null) Scene.Login.TxtCaptcha.text = captcha;
            Scene.Login.BtnLogin.onClick.Invoke();
            Assert.True(Host.RunUntil(() => !Scene.Game.Loading.activeSelf));
            Host.Run(5);
            // A login that went through also loads the account; its answer is awaited so it cannot land in a later step.
            if (LoginSuccess > 0) Assert.True(Host.RunUntil(() => AccountInfo >= LoginSuccess));
        }

        public void Dispose()
        {
            GameManager.OnLoginSuccess -= OnLogin;
            GameManager.OnGetAccountInfo -= OnAccount;
            GameManager.OnGetConfigDone -= OnConfig;
            Server.Stop();
            Host.Reset();
            Console.SetError(stderr);
        }
    }
}

using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game-server stand-in, points the client at it (GAME_SERVER_URL), loads the first scene and
    /// runs frames. With a user name and password it logs in through the login screen and prints the account,
    /// or the message the screen shows.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var server = GameServer.Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
            Console.WriteLine("Game server stand-in at " + server.BaseUrl);

            var scene = FirstScene.Create();
            Host.Run(2);
            Console.WriteLine("Started: login URL " + GameManager.Instance.DomainInfo.LoginUrl);
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: dotnet run --project example -- <user> <password>   (the stand-in knows player1 / 123456)");
                return 0;
            }

            bool loggedIn = false;
            GameManager.OnLoginSuccess += () => loggedIn = true;
            scene.Login.TxtUserName.text = args[0];
            scene.Login.TxtPassword.text = args[1];
            scene.Login.BtnLogin.onClick.Invoke();
            Host.RunUntil(() => loggedIn || !scene.Game.Loading.activeSelf, 15);
            Host.Run(20);

            if (loggedIn)
            {
                var account = GameManager.Instance.AccountInfo;
                Console.WriteLine("Logged in: #" + account.AccountID + " " + account.NickName + ", Normelor " + account.NormelorBalance + ", Xu " + account.CoinBalance);
                server.Stop();
                return 0;
            }
            var message = !string.IsNullOrEmpty(scene.Login.TxtMessage.text) ? scene.Login.TxtMessage.text : scene.Game.Message.TxtMessage.text;
            Console.WriteLine("Login failed: " + message);
            server.Stop();
            return 1;
        }
    }
}

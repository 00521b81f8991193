/*
 * Checks the lobby features that depend on the chat hub and the header, each inside its own Portal
 * session. Every test logs in through the Portal and builds its panels with SceneBuilder. The hub
 * is only exercised once Host.RunUntil reports the ChatHub as Connected. The tests cover the
 * header's account display, logging out through the back button's confirm dialog, sending and
 * receiving world chat, and the chat being refused to a player without enough VP.
 */
using System.Linq;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Lobby;
using BestHTTP.SignalR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The lobby's jobs that ride on the chat hub and the header.</summary>
    public class LobbyHubTests
    {
        /// <summary>
        /// Registers a SceneBuilder prefab entry for ChatContend once, before any test in this
        /// class builds a ChooseRoomManager that carries a chat panel.
        /// </summary>
        static LobbyHubTests()
        {
            SceneBuilder.Prefabs[typeof(ChatContend)] = new[] { ".:Text" };
        }

        [Fact]
        public void HeaderShowsTheAccountAfterLoginAndAfterAnUpdate()
        {
            using (var p = new Portal())
            {
                var header = SceneBuilder.Build<HeaderManager>();
                p.Login("player1", "123456");
                Assert.Equal("player1", header.TxtUserName.text);
                // The header groups thousands with dots, so player1's 50000 reads "50.000" and the
                // 2000 reads "2.000".
                Assert.Equal("50.000", header.TxtNumberSao.text);
                Assert.Equal("2.000", header.TxtNumberXu.text);

                // Only the server copy of the account changes here, so the header can reach
                // "60.000" only through a fresh CallGetAccountInfo round trip.
                p.Server.AccountNamed("player1").NormelorBalance = 60000;
                GameManager.Instance.CallGetAccountInfo();
                Assert.True(Host.RunUntil(() => header.TxtNumberSao.text == "60.000"));
            }
        }

        [Fact]
        public void BackInTheLobbyLogsOutToTheLoginScreen()
        {
            using (var p = new Portal())
            {
                var header = SceneBuilder.Build<HeaderManager>();
                GameManager.Instance.MessageYesNoConfirmer = SceneBuilder.Build<MessageConfirm>();
                p.Login("player1", "123456");
                Assert.True(Host.RunUntil(() => GameManager.Instance.ChatHub.State == ConnectionStates.Connected));
                Assert.False(p.Scene.Login.gameObject.activeSelf);

                // Back only opens the yes/no confirmer; nothing is torn down until Yes is pressed.
                header.BtnBack.onClick.Invoke();
                Assert.True(GameManager.Instance.MessageYesNoConfirmer.gameObject.activeSelf);
                GameManager.Instance.MessageYesNoConfirmer.BtnYes.onClick.Invoke();
                Assert.False(GameManager.Instance.Connector.IsLogin);
                // Unlike Connector.Logout on its own, which LogoutEndsTheSession shows leaves
                // AccountInfo in place, this path also clears AccountInfo, drops the hub and
                // returns to the NotLogin state.
                Assert.Null(GameManager.Instance.AccountInfo);
                Assert.Equal(string.Empty, GameManager.Instance.Connector.AuthenCookie.Value);
                Assert.NotEqual(ConnectionStates.Connected, GameManager.Instance.ChatHub.State);
                Assert.True(p.Scene.Login.gameObject.activeSelf);
                Assert.Equal(GameManager.EUserState.NotLogin, GameManager.Instance.UserState);
            }
        }

        [Fact]
        public void WorldChatRegistersSendsAndReceives()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var rooms = SceneBuilder.Build<ChooseRoomManager>();
                var chat = rooms.ChatContend;
                Assert.True(Host.RunUntil(() => GameManager.Instance.ChatHub.State == ConnectionStates.Connected));
                // Gives the newly connected hub a couple of frames before the world channel is
                // toggled on.
                Host.Run(2);
                chat.chatWord.isOn = true;
                Assert.True(Host.RunUntil(() => chat.inputChatMessage.interactable));

                chat.inputChatMessage.text = "xin chào";
                chat.sendMessage.onClick.Invoke();
                // The sender is expected to get its own message back, as the only entry in the
                // world list, with the input field emptied after sending.
                Assert.True(Host.RunUntil(() => chat.theWorldChatContend.Count == 1));
                Assert.Equal("xin chào", chat.theWorldChatContend[0].contend);
                Assert.Contains("player1", chat.theWorldChatContend[0].name);
                Assert.Equal(string.Empty, chat.inputChatMessage.text);
            }
        }

        [Fact]
        public void ChatRefusedBelowTheVipPointsShowsWhy()
        {
            using (var p = new Portal())
            {
                p.Login("player2", "abc123");
                var rooms = SceneBuilder.Build<ChooseRoomManager>();
                var chat = rooms.ChatContend;
                Assert.True(Host.RunUntil(() => GameManager.Instance.ChatHub.State == ConnectionStates.Connected));
                Host.Run(2);
                // player2 stays below the VP threshold, so the input is already locked before the
                // world tab is chosen, and it stays locked after the placeholder explains the
                // requirement.
                Assert.False(chat.inputChatMessage.interactable);
                chat.chatWord.isOn = true;
                Assert.True(Host.RunUntil(() => chat.inputChatMessage.placeholder.GetComponent<Text>().text == "Cần tối thiểu 20 VP tích lũy"));
                Assert.False(chat.inputChatMessage.interactable);
            }
        }
    }
}

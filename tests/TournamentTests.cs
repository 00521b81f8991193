/*
 * Checks that jackpot-hour info fetched from the test server shows the right countdown panel on
 * lobby game buttons. GameButton builds a button with the child panels the component looks up.
 * Shown reads a panel's time text only while that panel is active. The test sets the server clock,
 * asks for the info and waits for the success event. It then compares status, remaining seconds
 * and the shown text for one game, and checks that the other game's panels stay hidden.
 */
using System;
using Assets.Scripts.Model.CardGameJackpot;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TournamentTests
    {
        /// <summary>A game button of the lobby with its jackpot-hour panels, as the lobby scene holds it.</summary>
        static GameAssetBundle GameButton(int gameId)
        {
            var root = new GameObject("Game" + gameId);
            // The object stays inactive until GameId is set, because Unity defers Awake and
            // OnEnable on an inactive object until it is activated.
            root.SetActive(false);
            root.AddComponent<Button>();
            FirstScene.Child<Image>(FirstScene.Panel("Progress", root, false), "Image");
            FirstScene.Panel("Download", root, false);
            FirstScene.Panel("Downloading", root, false);
            FirstScene.Child<Text>(FirstScene.Panel("JackpotCurrent", root, false), "TxtTime");
            FirstScene.Child<Text>(FirstScene.Panel("JackpotWaiting", root, false), "TxtTime");
            var button = root.AddComponent<GameAssetBundle>();
            button.GameId = gameId;
            root.SetActive(true);
            return button;
        }

        static string Shown(GameAssetBundle button, string panel)
        {
            var p = button.transform.Find(panel);
            return p.gameObject.activeSelf ? p.Find("TxtTime").GetComponent<Text>().text : null;
        }

        [Fact]
        public void JackpotHourFromTheServerCountsDownOnTheGameButtons()
        {
            using (var p = new Portal())
            {
                JackpotInfo info = null;
                Action<JackpotInfo> got = i => info = i;
                // The event is static, so the handler is removed in finally; otherwise it would
                // keep firing into later tests.
                GameManager.OnGetJackpotSuccess += got;
                try
                {
                    var mauBinh = GameButton((int)GameManager.EGame.MauBinh);
                    var poker = GameButton((int)GameManager.EGame.Poker);
                    // Two host steps let the buttons start before the first request.
                    Host.Run(2);

                    // At 12:30 the current hour has 1800 seconds left, which shows as 00:30:00.
                    p.Server.Clock = () => DateTime.Today.AddHours(12.5);
                    GameManager.Instance.GetJackpotInfo();
                    Assert.True(Host.RunUntil(() => info != null));
                    Assert.Equal(p.Server.JackpotHourGames.Count, info.Config.Count);
                    var config = info.Config.Find(c => c.GameTypeID == (int)GameManager.EGame.MauBinh);
                    Assert.Equal(1, config.Status);
                    Assert.Equal(1800, config.RemainTime);
                    Assert.Equal("00:30:00", Shown(mauBinh, "JackpotCurrent"));
                    Assert.Null(Shown(mauBinh, "JackpotWaiting"));
                    Assert.Null(Shown(poker, "JackpotCurrent"));
                    Assert.Null(Shown(poker, "JackpotWaiting"));

                    // info is reset so the wait catches the second reply and not the first.
                    info = null;
                    // At 14:00 the status turns to 0, and the waiting panel counts six hours down
                    // to the next start.
                    p.Server.Clock = () => DateTime.Today.AddHours(14);
                    GameManager.Instance.GetJackpotInfo();
                    Assert.True(Host.RunUntil(() => info != null));
                    Assert.Equal(0, info.Config.Find(c => c.GameTypeID == (int)GameManager.EGame.MauBinh).Status);
                    Assert.Null(Shown(mauBinh, "JackpotCurrent"));
                    Assert.Equal("06:00:00", Shown(mauBinh, "JackpotWaiting"));
                }
                finally
                {
                    GameManager.OnGetJackpotSuccess -= got;
                }
            }
        }
    }
}

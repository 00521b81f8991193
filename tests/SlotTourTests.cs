using System.Linq;
using Assets.Scripts.Manager.Tournament;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SlotTourTests
    {
        static Portal LoggedIn()
        {
            var p = new Portal();
            p.Login("player1", "123456");
            return p;
        }

        /// <summary>The tournament lobby, opened from the menu as the lobby's button does.</summary>
        static LobbyTournamentManager OpenLobby(Portal p)
        {
            // The game tabs carry their entry look; the mode buttons' third child marks the chosen mode.
            SceneBuilder.Prefabs[typeof(LobbyTournamentManager)] = new[]
            {
                "BtnVqr:ButtonEntry", "BtnOracle:ButtonEntry", "BtnPoker:ButtonEntry",
                "BtnMode10/A", "BtnMode10/B", "BtnMode10/Marker", "BtnModeMulti/A", "BtnModeMulti/B", "BtnModeMulti/Marker", "TxtJackpot:TextNumberHelper"
            };
            var lobby = SceneBuilder.Build<LobbyTournamentManager>(listCount: 3);
            lobby.gameObject.SetActive(false);
            p.Scene.Menu.LobbyTournament = lobby;
            p.Scene.Menu.ShowSlotTour();
            Host.Run(5);
            return lobby;
        }

        [Fact]
        public void LobbyShowsTheJackpotAndBalanceAndChoosesTheVqrHub()
        {
            using (var p = LoggedIn())
            {
                var lobby = OpenLobby(p);
                lobby.BtnMode10.onClick.Invoke();
                Host.RunUntil(() => lobby.TxtJackpot.text == 1000000L.NumberGroup());
                Assert.Equal(1000000L.NumberGroup(), lobby.TxtJackpot.text);
                Assert.Equal(GameManager.Instance.AccountInfo.NormelorBalance.NumberGroup(), lobby.TxtBalance.text);
                Assert.Same(GameManager.Instance.TourVqrHub, GameManager.Instance.CurSlotHub);
                lobby.BtnOracle.onClick.Invoke();
                Assert.Same(GameManager.Instance.TourStHub, GameManager.Instance.CurSlotHub);
                Assert.Equal(ETourGame.St, GameManager.Instance.CurTourGame);
            }
        }
    }
}

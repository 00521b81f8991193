using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.Tournament.PokerTournament;
using Assets.Scripts.Model.Tournament.PokerTournament;
using Xunit;

namespace Tests
{
    /// <remarks>
    /// Only the poker tournament's parts that build without Connector.7 are tested here; the lobby, register, table,
    /// history, leaderboard and end-of-tournament tests wait for Connector.7 (branch connector7).
    /// </remarks>
    public class PokerTourTests
    {
        [Fact]
        public void StandingsSortByRankThenByTheLargerPrize()
        {
            var standings = new List<Ranking>
            {
                new Ranking { AccountID = 1, Rank = 2, PrizeValue = 500 },
                new Ranking { AccountID = 2, Rank = 1, PrizeValue = 100 },
                new Ranking { AccountID = 3, Rank = 2, PrizeValue = 900 }
            };
            standings.Sort();
            Assert.Equal(new[] { 2, 3, 1 }, standings.Select(r => r.AccountID));
        }

        [Fact]
        public void ProfileShowsTheWinRateAndFallsBackToTheFirstAvatar()
        {
            using (var p = new Portal())
            {
                var profile = SceneBuilder.Build<TourPokerProfileManager>();
                profile.ShowProfile(new PokerTournamentProfile { TotalTours = 8, WinnerTours = 3 }, new AccountModel { NickName = "player2", AvatarID = 99 });
                Assert.Equal("37.5%", profile.TxtWinRate.text);
                Assert.Same(GameManager.Instance.AvatarSprites[0], profile.ImgAvatar.sprite);
                profile.ShowProfile(new PokerTournamentProfile(), new AccountModel { AvatarID = 2 });
                Assert.Equal("0%", profile.TxtWinRate.text);
                Assert.Same(GameManager.Instance.AvatarSprites[2], profile.ImgAvatar.sprite);
            }
        }
    }
}

/*
 * Holds the tournament table's popup panels. The Show methods only turn a panel on. SetTopPlayer
 * fills the top-three names and the player's own rank and prize, so it has to run before ShowTop3
 * or ShowEndGame to show current values. The lobby button restarts the game through GameManager.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    /// <summary>
    /// The tournament table's popups: leaving the table, the final standings (top-3 or end-of-game
    /// board) and a seat's profile.
    /// </summary>
    public class PopupTourPokerManager : BSingleton<PopupTourPokerManager>
    {
        public GameObject PanelLeaveGame;

        public GameObject PanelTop3;

        public GameObject PanelEndGame;

        public TourPokerProfileManager ProfileManager;

        public List<Text> TxtTop3Names;

        public Text TxtMyRank;

        public Text TxtMyPrize;

        public Button BtnBackLobby;

        private List<Ranking> _rankings;

        private void Start()
        {
            BtnBackLobby.onClick.AddListener(GameManager.Instance.RestartGame);
        }

        public void ShowLeaveGame()
        {
            PanelLeaveGame.SetActive(true);
        }

        /// <summary>Keeps the final standings, best first, and writes the first three names.</summary>
        public void SetTopPlayer(List<Ranking> rankings)
        {
            _rankings = rankings;
            // Sorts with Ranking's own comparison. Because _rankings is the caller's list object,
            // the caller's list is reordered in place.
            _rankings.Sort();
            for (var i = 0; i < TxtTop3Names.Count; i++)
            {
                // Name slots past the ranking count are blanked: with two rankings and three
                // slots, the third slot is empty.
                TxtTop3Names[i].text = i < _rankings.Count ? _rankings[i].Nickname : string.Empty;
            }
            var me = _rankings.Find(x => x.AccountID == GameManager.Instance.AccountInfo.AccountID);
            // When the player's account is not in the rankings, the rank and prize texts keep
            // whatever they showed before.
            if (me != null)
            {
                TxtMyRank.text = me.Rank.ToString();
                TxtMyPrize.text = Utils.NumberGroup(me.PrizeValue);
            }
        }

        public void ShowTop3()
        {
            PanelTop3.SetActive(true);
        }

        public void ShowEndGame()
        {
            PanelEndGame.SetActive(true);
        }

        public void ShowProfile(PokerTournamentProfile profile, AccountModel accountInfo)
        {
            ProfileManager.ShowProfile(profile, accountInfo);
        }
    }
}

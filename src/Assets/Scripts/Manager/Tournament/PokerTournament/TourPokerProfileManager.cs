/*
 * Fills a popup with a player's poker tournament statistics and account details each time
 * ShowProfile is called, and hides it when the close button is pressed.
 */
using Assets.Scripts.Model.Tournament.PokerTournament;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerProfileManager : MonoBehaviour
    {
        public Text TxtWinRate;
        public Text TxtTotalWin;
        public Text TxtMaxWin;
        public Text TxtScore;
        public Text TxtRanking;
        public Text TxtNumChampion;
        public Text TxtRaiseRate;
        public Text TxtFoldPre;
        public Text TxtFoldFlop;
        public Text TxtFoldTurn;
        public Text TxtFoldRiver;
        public Image ImgAvatar;
        public Text TxtNickName;
        public Text TxtNormelorBalance;
        public Text TxtCoinBalance;
        public Button BtnClose;

        void Start()
        {
            BtnClose.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            });
        }

        public void ShowProfile(PokerTournamentProfile profile, AccountModel accountInfo)
        {
            gameObject.SetActive(true);
            // Win rate is winner tours over total tours as a percentage, so 3 of 12 gives 25%.
            // With no tours it shows 0%. The float is printed unrounded, so 1 of 3 shows many
            // decimals.
            TxtWinRate.text = (profile.TotalTours > 0 ? ((float)profile.WinnerTours / profile.TotalTours) * 100 : 0f) + "%";
            TxtTotalWin.text = Utils.NumberGroup(profile.TotalPrizes);
            TxtMaxWin.text = Utils.NumberGroup(profile.MaxPrizes);
            TxtScore.text = Utils.NumberGroup(profile.Score);
            TxtRanking.text = profile.Position.ToString();
            TxtNumChampion.text = profile.ChampionTours.ToString();
            // These rates are already percentages and are rounded to whole numbers before the
            // percent sign is added.
            TxtRaiseRate.text = Math.Round(profile.RaiseRate, 0) + "%";
            TxtFoldPre.text = Math.Round(profile.PreFlopFold, 0) + "%";
            TxtFoldFlop.text = Math.Round(profile.FlopFold, 0) + "%";
            TxtFoldTurn.text = Math.Round(profile.TurnFold, 0) + "%";
            TxtFoldRiver.text = Math.Round(profile.RiverFold, 0) + "%";

            // Uses the same avatar fallback as the table seats: an id past the end of the sprite
            // list uses sprite 0.
            ImgAvatar.sprite = accountInfo.AvatarID >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[accountInfo.AvatarID];
            TxtNickName.text = accountInfo.NickName;
            TxtNormelorBalance.text = Utils.NumberGroup(accountInfo.NormelorBalance);
            TxtCoinBalance.text = Utils.NumberGroup(accountInfo.CoinBalance);

        }

    }
}

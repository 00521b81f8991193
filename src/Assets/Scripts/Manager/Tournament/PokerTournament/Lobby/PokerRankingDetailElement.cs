/*
 * Fills one tournament history row and makes it visible: id with "#", grouped fee, start time,
 * rank and score.
 */
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerRankingDetailElement : MonoBehaviour
    {
        public Text TxtTourId;
        public Text TxtFee;
        public Text TxtTime;
        public Text TxtRank;
        public Text TxtScore;

        public void MappingData(TournamentChartDetail data)
        {
            gameObject.SetActive(true);
            TxtTourId.text = "#" + data.TournamentID;
            TxtFee.text = Utils.NumberGroup(data.BetValue);
            TxtTime.text = data.StartTime.ToString("dd/MM/yyyy-HH:mm");
            // Rank is shown against the field size, e.g. rank 3 of 50 players gives "3/50".
            TxtRank.text = data.Rank + "/" + data.Players;
            TxtScore.text = data.Score.ToString();
        }
    }
}

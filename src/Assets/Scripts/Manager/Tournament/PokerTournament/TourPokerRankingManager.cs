/*
 * A slide-out ranking panel toggled by its button. Opening it requests the top players for the
 * current tournament session. The sorted result fills five rows, plus a sixth row for the local
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerRankingManager : MonoBehaviour
    {
        public GameObject Content;
        public Button BtnRanking;
        public Text TxtTourId;
        public List<TourPokerRankingElement> ListRanking;

        private bool _isShow;

        void Start()
        {
            BtnRanking.onClick.AddListener(ShowRanking);
        }

        /// <summary>
        /// Showing activates Content, requests fresh data and slides the panel to x 495. Hiding
        /// slides it to x 785 and only then deactivates Content.
        /// </summary>
        private void ShowRanking()
        {
            if (!_isShow)
            {
                _isShow = true;
                Content.SetActive(true);
                GetRanking();
                transform.DOLocalMove(new Vector3(495, 0, 0), 0.2f);
            }
            else
            {
                _isShow = false;
                StartCoroutine(Hide());
            }
        }

        #region API

        public void GetRanking()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetTopPlayerPoker(
                BSingleton<TourPokerManager>.Instance.Session.TournamentID, MappingTopPlayer, false, 1, 500);
        }

        #endregion

        private IEnumerator Hide()
        {
            yield return transform.DOLocalMove(new Vector3(785, 0, 0), 0.2f).WaitForCompletion();
            Content.SetActive(false);
        }

        private void MappingTopPlayer(PokerTopPlayer topPlayer)
        {
            // An empty list leaves the rows unchanged. The tournament id is read from the first
            // entry before sorting.
            if (topPlayer.Data.Count == 0) return;
            TxtTourId.text = topPlayer.Data[0].TournamentID.ToString();
            // Sorted with the list's default comparer. The first five entries fill rows 0 to 4,
            // and the row for the local player's own account is highlighted.
            topPlayer.Data.Sort();
            for (int i = 0; i < 5 && i < topPlayer.Data.Count; i++)
            {
                ListRanking[i].MappingRanking(
                    topPlayer.Data[i].AccountID ==
                    BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID,
                    topPlayer.Data[i].Nickname, topPlayer.Data[i].AvatarID,
                    topPlayer.Data[i].Chips);
            }

            Ranking user = topPlayer.Data.Find(r => r.AccountID == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID);
            if (user == null)
            {
                ListRanking[5].gameObject.SetActive(false);
                return;
            }

            // Row 5 appears only when the local player ranks below fifth; for example, rank 8
            // shows it with its rank number. Otherwise the player already appears in the top rows.
            if (user.Rank <= 5)
            {
                ListRanking[5].gameObject.SetActive(false);
            }
            else
            {
                ListRanking[5].gameObject.SetActive(true);
                ListRanking[5].MappingRanking(true, user.Nickname, user.AvatarID, user.Chips, user.Rank);
            }
        }
    }
}

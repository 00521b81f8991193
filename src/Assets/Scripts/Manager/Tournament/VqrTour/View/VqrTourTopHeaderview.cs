using System.Collections;
using Assets.Scripts.Model.Tournament.HangvangTour;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.VqrTour.View
{
    public class VqrTourTopHeaderview : VqrTourBaseView, IView
    {

        public Button BtnHistoryJackPot;
        public Button BtnHistoryIngame;
        public Button BtnSetting;
        public GameObject PanelSetting;
        public VqrTourStatistic StatisticManager;
        public void Show()
        {
            // Show clears and re-adds the history listeners on every call, so each click opens the
            // statistic panel once; it is meant to be called once per screen entry.
            container.PanelTopHeader.SetActive(true);
            container.BtnSetting.ClickListener(BtnSettingClick);
            BtnHistoryJackPot.onClick.RemoveAllListeners();
            BtnHistoryIngame.onClick.RemoveAllListeners();
            BtnHistoryJackPot.onClick.AddListener(delegate
            {
                StatisticManager.gameObject.SetActive(true);
                StatisticManager.ShowJackpotHistory();
            });
            BtnHistoryIngame.onClick.AddListener(delegate
            {
                StatisticManager.gameObject.SetActive(true);
                StatisticManager.ShowHistoryIngame();
            });
        }

        public IEnumerator IEShow()
        {
            Show();
            yield return 0;
        }

        public void Hide()
        {
            container.PanelTopHeader.SetActive(false);
        }

        public IEnumerator IEHide()
        {
            Hide();
            yield return 0;
        }

        public void ShowUpdateAccountInfo(AccountModel info)
        {
            // A null account or a negative balance leaves the shown number unchanged.
            if (info == null) return;
            long money = info.Balance;
            if (money >= 0) container.TxtNormelorNumber.SetTo(money);
        }

        public void BtnSettingClick()
        {
            container.PanelSetting.SetActive(true);
        }
    }
}

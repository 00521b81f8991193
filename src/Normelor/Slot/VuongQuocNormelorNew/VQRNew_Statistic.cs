/*
 * Requests jackpot and history pages for this game through the connector and passes each response
 * to StatisticManager when it arrives. The Call_One methods and ShowHistory first make sure the
 * statistics panel is active, while ShowHistoryJackPot leaves the panel as it is. The two methods
 * in each pair send the same request but hand the response to different StatisticManager methods.
 */
using UnityEngine;
using Normelor.Slot.VuongQuocNormelor;

namespace Normelor.Slot.VuongQuocNormelorNew {
    public class VQRNew_Statistic : BSingleton<VQRNew_Statistic> {

        public GameObject PanelStatistic;

        public void Call_One_JackPot(int page) {

            if(!PanelStatistic.activeSelf) {
                PanelStatistic.SetActive(true);
            }

            // The panel is switched on before the request, so it is already visible while the
            // reply is awaited.
            GameManager.Instance.Connector.GetListJackPotVqrNew(page, (StatisticModel response) => {
                
                BSingleton<StatisticManager>.Instance.CallJackPot_One(response);
            });
        }

        /// <summary>
        /// Leaves PanelStatistic unchanged; the page reaches StatisticManager even if the panel is
        /// inactive.
        /// </summary>
        public void ShowHistoryJackPot(int page) {
            
            GameManager.Instance.Connector.GetListJackPotVqrNew(page, (StatisticModel response) => {
                
                BSingleton<StatisticManager>.Instance.ShowJackPotPage(response);
            });
        }

        public void Call_One_History(int page) {

            if (!PanelStatistic.activeSelf) {
                PanelStatistic.SetActive(true);
            }

            GameManager.Instance.Connector.GetHistoryVqrNew(page, (HistoryModel response) => {
                
                BSingleton<StatisticManager>.Instance.CallHistory_One(response);
            });
        }

        public void ShowHistory(int page) {
            
            if (!PanelStatistic.activeSelf) {
                PanelStatistic.SetActive(true);
            }

            GameManager.Instance.Connector.GetHistoryVqrNew(page, (HistoryModel response) => {

                BSingleton<StatisticManager>.Instance.ShowHistoryPage(response);
            });
        }
    }
}

/*
 * Fills one row of the in-game history table from a spin record: time, room label, play type, paid
 * line count and amount won. The amount is taken from the bonus, X2 or plain prize depending on
 * the type text. It gets a minus sign when an X2 game was played and lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Assets.Scripts.Manager.Tournament.StTour.Manager;

namespace Assets.Scripts.Manager.Tournament.StTour
{
    public class TourStHistoryIngameEntry : MonoBehaviour
    {
        public Text TxtTime;
        public Text TxtRoom;
        public Text TxtDes;
        public Text TxtResult;
        public Text TxtWin;

        /// <summary>
        /// Blanks every field so rows without a result on the current page show nothing.
        /// </summary>
        public void Init()
        {
            TxtTime.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtDes.text = string.Empty;
            TxtResult.text = string.Empty;
            TxtWin.text = string.Empty;
        }

        public void MapData(StSpinData data)
        {
            // Uses a 12-hour clock with an AM/PM marker.
            TxtTime.text = data.CreatedTime.ToString("dd/MM/yyyy hh:mm tt");
            // The room comes from the current session's RoomId, not from the record itself.
            TxtRoom.text = ConvertRoom((ETourType)SlotManager<TourSamTruyenManager>.Instance.RoomId);
            TxtDes.text = ConvertGameStatus(data.GameType, data.GameStatus,data.BonusData);
            TxtResult.text = CalculateLineNumber(data.PrizesData) + " Dòng";

            long win;
            // The win source is chosen by comparing the description text, so it depends on the
            // exact strings returned by ConvertGameStatus.
            if (TxtDes.text == "Bonus")
            {
                // A bonus win is the prize of the last bonus entry.
                win = data.BonusData[data.BonusData.Count-1].BonusPrize;
            }
            else if (TxtDes.text == "X2")
            {
                // For X2, a prize of zero or less shows NextBetValue and otherwise StartBetValue.
                win = data.X2Game.PrizeValue <= 0 ? data.X2Game.NextBetValue : data.X2Game.StartBetValue;
            }
            else
            {
                win = data.PrizeValue;
            }

            // A played X2 game (step above 0) with a zero prize counts as a loss, shown with a
            // leading minus regardless of the type text.
            if (data.X2Game.PrizeValue == 0 && data.X2Game.CurrentStep > 0)
            {
                TxtWin.text = "-" +win.ToString().NumberGroup();
            }
            else
            {
                TxtWin.text = win.ToString().NumberGroup();
            }
        }

        /// <summary>
        /// Maps the three tournament rooms to their stake labels; any other value gives an empty
        /// label.
        /// </summary>
        private string ConvertRoom(ETourType roomId)
        {
            switch(roomId)
            {
                case ETourType.Room1:
                    return "10.000";
                case ETourType.Room2:
                    return "50.000";
                case ETourType.Room3:
                    return "100.000";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Types 1 and 2 become "Bonus" only when status is 3 and bonus entries exist, otherwise
        /// "PayLine" or "FreeSpin". Type 3 is "Bonus", type 5 is "X2", and any other type gives an
        /// empty string.
        /// </summary>
        private string ConvertGameStatus(int gameType, int gameStatus, List<StBonusData> bonusData)
        {
            switch(gameType)
            {
                case 1:
                    return gameStatus == 3 ? (bonusData.Count > 0 ? "Bonus" : "PayLine") : "PayLine";
                case 2:
                    return gameStatus == 3 ? (bonusData.Count > 0 ? "Bonus" : "FreeSpin") : "FreeSpin";
                case 3:
                    return "Bonus";
                case 5:
                    return "X2";
               default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Counts the semicolon-separated segments minus one; for example "a;b;" splits into three
        /// segments and gives 2. Null or empty data gives 0.
        /// </summary>
        private int CalculateLineNumber(string prizeData)
        {
            if(!string.IsNullOrEmpty(prizeData))
            {
                var dataList = new List<string>(prizeData.Split(';').ToList());
                var lineCount = dataList.Count > 0 ? dataList.Count - 1 : dataList.Count;
                return lineCount;
            }

            return 0;
        }

    }
}

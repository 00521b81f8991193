/*
 * Fills one row of the in-game spin history list from a SpinData record, showing the time, the
 * room stake label, the spin kind, the line count and the grouped prize. Init blanks all five
 * texts, so a reused row stays empty when a page has fewer results. MapData then writes the texts.
 * The room label comes from the tour manager's current RoomID, not from the record.
 */
namespace Assets.Scripts.Manager.Tournament.VqrTour
{
    using Assets.Scripts.Model.Tournament.HangvangTour;
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class VqrTourInGameHistoryEntry : MonoBehaviour
    {
        #region Variables
        public Text TxtTime;
        public Text TxtRoom;
        public Text TxtDes;
        public Text TxtResult;
        public Text TxtWin;
        #endregion

        #region Init
        public void Init()
        {
            TxtTime.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtDes.text = string.Empty;
            TxtResult.text = string.Empty;
            TxtWin.text = string.Empty;
        }
        #endregion

        public void MapData(SpinData data)
        {
            // hh is a 12-hour clock, and tt adds the AM/PM marker.
            this.TxtTime.text = data.CreatedTime.ToString("dd/MM/yyyy hh:mm tt");
            this.TxtRoom.text = ConvertRoom((ETourType) SlotManager<TourVqrManager>.Instance.RoomID);
            this.TxtDes.text = ConvertGameStatus(data.GameType, data.GameStatus, data.BonusGameData);
            this.TxtResult.text = CalculateLineNumber(data.PrizesData) + " Dòng";
            this.TxtWin.text = Utils.NumberGroup(data.PrizeValue);
        }
        private string ConvertRoom(ETourType roomId)
        {
            switch (roomId)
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
        /// Types 1 and 2 show their own name. With status 3 they show "Bonus" only when bonusData
        /// is exactly empty; a null bonusData is not equal to string.Empty, so it keeps the type
        /// name. Type 3 always shows "Bonus", and any other type shows nothing.
        /// </summary>
        private string ConvertGameStatus(int gameType, int gameStatus, string bonusData)
        {
            switch (gameType)
            {
                case 1:
                    if(gameStatus == 3)
                    {
                        return (bonusData != string.Empty) ? "PayLine" : "Bonus";
                    }
                    return "PayLine";
                case 2:
                    if (gameStatus == 3)
                    {
                        return (bonusData != string.Empty) ? "FreeSpin" : "Bonus";
                    }
                    return "FreeSpin";
                case 3:
                    return "Bonus";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Counts one less than the number of ';'-separated pieces. For example, "a;b;c;" splits
        /// into a, b, c and an empty piece, giving 3, while "a;b" gives 1. A null or empty string
        /// gives 0.
        /// </summary>
        private int CalculateLineNumber(string prizeData)
        {
            if (!string.IsNullOrEmpty(prizeData))
            {
                var result = (prizeData.Split(new char[] { ';' })).ToList<string>().ToList<string>();
                return (result.Count > 0 ? result.Count - 1 : result.Count);
            }
            return 0;
        }
    }
}

/*
 * Shows one golden-ticket winner row: prize type, nickname, ticket name and prize value. Init
 * blanks the row, and MapData fills it from one ticket.
 */
using Assets.Scripts.Model.MiniPoker;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.MiniGame.MiniPoker.Event
{
    public class GoldenTicketEntry : MonoBehaviour
    {
        public Text TxtPrizeType;
        public Text TxtAccount;
        public Text TxtTicket;
        public Text TxtPrize;

        public void Init()
        {
            TxtPrizeType.text = string.Empty;
            TxtAccount.text = string.Empty;
            TxtPrize.text = string.Empty;
            TxtTicket.text = string.Empty;
        }

        public void MapData(MiniPokerEventTicket goldenTicket)
        {
            TxtPrizeType.text = ConvertPrizeId(goldenTicket.PrizeId);
            TxtAccount.text = goldenTicket.Nickname;
            // A rich-text color tag wraps the value returned by Utils.NumberGroup. The tag shows
            // as colour only when this Text has rich text enabled.
            TxtPrize.text = ("<color=#FFE200FF>"+Utils.NumberGroup(goldenTicket.PrizeValue)+ "</color>");
            TxtTicket.text = goldenTicket.TicketName;
        }

        /// <summary>
        /// Id 1 gets the first label, and any other id gets the second.
        /// </summary>
        private static string ConvertPrizeId(int prizeId)
        {
            return prizeId == 1 ? "Đặc Biệt" : "Khuyến Khích";
        }
    }
}

/*
 * Shows one row of the event ticket chart in four Text fields. Init blanks every field so a row
 * can stay empty; MapData writes the position, nickname, spin id and ticket count of one chart
 * entry.
 */
using Assets.Scripts.Model.MiniPoker;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.MiniGame.MiniPoker.Event
{

    public class EventSieuCayEntry : MonoBehaviour
    {
        public Text TxtStt;
        public Text TxtAccount;
        public Text TxtSession;
        public Text TxtTicket;

        public void Init()
        {
            TxtStt.text = string.Empty;
            TxtAccount.text = string.Empty;
            TxtSession.text = string.Empty;
            TxtTicket.text = string.Empty;
        }

        public void MapData(MiniPokerEventTicketChart data)
        {
            TxtStt.text = data.Position.ToString();
            TxtAccount.text = data.Nickname;
            TxtSession.text = data.SpinId.ToString();
            TxtTicket.text = data.TicketCount.ToString();
        }
    }

}

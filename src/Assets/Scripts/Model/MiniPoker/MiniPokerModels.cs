/*
 * Holds the Mini Poker event data. A MiniPokerEventTicket is a prize id, a nickname, a prize and a
 * ticket name. A chart row gives a position, a nickname, a spin id and a ticket count, and
 * MyTicketModel groups the account's tickets into two lists. Three of the classes are empty.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.MiniPoker
{
    public class MiniPokerTopWinnerModel
    {
    }

    public class MiniPokerAccountHistory
    {
    }

    public class MiniPokerJokerCount
    {
    }

    public class MiniPokerEventTicket
    {
        public int PrizeId;
        public string Nickname;
        public long PrizeValue;
        public string TicketName;
    }

    public class MiniPokerEventTicketChart
    {
        public int Position;
        public string Nickname;
        public long SpinId;
        public int TicketCount;
    }

    /// <summary>The account's tickets of the day: those that won and all it holds.</summary>
    public class MyTicketModel
    {
        public List<MiniPokerEventTicket> Win;
        public List<MiniPokerEventTicket> MyTicket;
    }
}

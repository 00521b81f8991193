/*
 * Holds one TopEventHiLoModel row: a position, a nickname, a card text, a prize and a finish time.
 */
using System;

namespace Assets.Scripts.Model.HiLo
{
    public class TopEventHiLoModel
    {
        public int Position;
        public string Nickname;
        public string CardWinData;
        public long PrizeValue;
        public DateTime FinishedTime;
    }
}

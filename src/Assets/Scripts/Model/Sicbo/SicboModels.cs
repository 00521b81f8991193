/*
 * Holds the Sicbo answers: the reply to a settled bet, the roll strip, a jackpot tier's fund,
 * paged lists of the account's rounds and of jackpot wins, and a daily total per nickname. The
 * paged wrappers pair totalCount with one page in list. Dice, gates and bets arrive as comma and
 * semicolon texts that the reader must split.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.Sicbo
{
    /// <summary>A settled bet: dice "d,d,d", winning gates "g,g,...", and jackpot tier 1-4 (0 none).</summary>
    public class SicboBetResponse
    {
        public int responseStatus;
        /// <summary>
        /// For dice 2, 5 and 6 this reads "2,5,6"; splitting it on commas gives three numbers.
        /// </summary>
        public string diceData;
        public string locationData;
        public long balance;
        public long totalBetValue;
        public long totalPrizeValue;
        public int jackpotID;
        public long jackpotPrizeValue;
    }

    /// <summary>One roll of the last-results strip.</summary>
    public class SicboHistoryAccountResponse
    {
        public int dice1;
        public int dice2;
        public int dice3;
        /// <summary>
        /// It is sent along with the dice, so for 2, 5 and 6 it is 13.
        /// </summary>
        public int sumDice;
    }

    public class SicBoGetJackPotResponse
    {
        public int jackpotID;
        public long jackpotFund;
    }

    public class SicboGameHistoryModel
    {
        public int totalCount;
        public List<SicboGameHistory> list;
    }

    /// <summary>One of the account's rounds: bettingData is "gate,amount;...", prizeData "gate,bet,prize;..." (gate 1000 the jackpot).</summary>
    public class SicboGameHistory
    {
        public long gameSessionID;
        public DateTime createdTime;
        public string diceData;
        public long totalBetValue;
        public long totalPrizeValue;
        public int jackpotID;
        public long jackpotPrizeValue;
        /// <summary>
        /// For example, "3,1000;7,500" is 1000 on gate 3 and 500 on gate 7.
        /// </summary>
        public string bettingData;
        public string prizeData;
    }

    public class SicboTopAccountModel
    {
        public int totalCount;
        public List<SicboTopAccountData> list;
    }

    public class SicboTopAccountData
    {
        public string nickname;
        public DateTime createdTime;
        public int jackpotID;
        public long jackpotPrizeValue;
    }

    public class SicboTopAccountDailyModel
    {
        public string nickname;
        public long totalAmount;
    }
}

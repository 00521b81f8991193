/*
 * Holds the Sodo answers. SodoStepBetData reports the state after each step with a rate per gate
 * in locationList, SodoGetAccount carries a numberData text, and SodoHistoryModel gives a page of
 * past steps with totalCount as the full count. Several of the classes are empty.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.SoDo
{
    public class SodoJackpot
    {
    }

    public class SodoBigWin
    {
    }

    /// <summary>The state after a step: the drawn number, the running prize, the gates' rates; step 0 is no game running.</summary>
    public class SodoStepBetData
    {
        public int responseStatus;
        public long balance;
        public int number;
        public int step;
        public long prizeValue;
        public int bankHalf;
        public int dumpCart;
        public List<SodoLocation> locationList;
    }

    public class SodoLocation
    {
        public int locationID;
        /// <summary>
        /// A double, unlike the long money fields, so a rate can hold a fraction.
        /// </summary>
        public double rate;
    }

    public class SodoGetAccount
    {
        public string numberData;
    }

    public class SodoTopAccountModel
    {
    }

    public class SodoStatisticModel
    {
    }

    public class SodoHistoryModel
    {
        public int totalCount;
        public List<SodoHistoryData> list;
    }

    public class SodoHistoryData
    {
        public long turnID;
        public DateTime createdDate;
        public int step;
        public int locationID;
        public int number;
        public long prizeValue;
        public int betType;
    }
}

/*
 * Simulates sic bo rounds locally, keeping a balance and fixed jackpot amounts. Bet rolls three
 * dice into the dice fields. CheckGateWin then reads those fields, scores every winning gate
 * against the placed bets into totalPrize and may set isGetJackpot, after which Bet settles the
 * balance and fills a SicboBetResponse. The roll has to happen before the gate check, and these
 * shared fields are overwritten on every call. InitNewGame sets the starting balance and jackpot
 * amounts; until it runs they are zero.
 */
using Assets.Scripts.Model.Sicbo;

using System.Collections.Generic;

using UnityEngine;

public class SicboTrialManager : MonoBehaviour
{
    public long balance;

    long GrandJackpot;
    long majorJackpot;
    long minorJackpot;
    long miniJackpot;
    long totalPrize;
    // Use this for initialization
    void Start()
    {

    }

    int dice1;
    int dice2;
    int dice3;

    bool isGetJackpot;
    public void InitNewGame()
    {
        balance = 100000000;

        GrandJackpot = 100000000;
        majorJackpot = 20000000;
        minorJackpot = 500000;
        miniJackpot = 200000;
    }

    /// <summary>
    /// Rates include the stake: a 1000 bet on a gate with rate 2 adds 2000 to totalPrize, and the
    /// balance moves by totalPrize minus totalBet, a net gain of 1000. totalBet is used as passed
    /// in, not summed from dataBet. The jackpot prize is only reported in the response and does not
    /// change the balance.
    /// </summary>
    public SicboBetResponse Bet(List<SicboBetGateManager.DataLastBet> dataBet, long totalBet)
    {
        // Cleared here because CheckGateWin can only set the flag to true.
        isGetJackpot = false;

        SicboBetResponse betRes = new SicboBetResponse();

        betRes.diceData = GetDiceRandom();

        betRes.locationData = CheckGateWin(dataBet);

        balance = balance - (totalBet) + totalPrize;

        betRes.balance = balance;
        betRes.totalPrizeValue = totalPrize;
        betRes.totalBetValue = totalBet;

        if (isGetJackpot)
        {
            int jackpot = GetJackpot();
            betRes.jackpotID = jackpot;
            betRes.jackpotPrizeValue = GetPrizeJackpot(jackpot);
        }

        return betRes;
    }

    string GetDiceRandom()
    {
        // Random.Range with int bounds excludes the upper bound, so each die is 1 to 6.
        dice1 = Random.Range(1, 7);
        dice2 = Random.Range(1, 7);
        dice3 = Random.Range(1, 7);
        
        return dice1 + "," + dice2 + "," + dice3;
    }
    long GetPrizeJackpot(int id)
    {
        if (id == 1)
            return GrandJackpot;
        else if (id == 2)
            return majorJackpot;
        else if (id == 3)
            return minorJackpot;
        else if (id == 4)
            return miniJackpot;

        return 0;
    }
    /// <summary>
    /// Returns 1 to 4, which matches the four cases of GetPrizeJackpot, so its zero fallback is not
    /// reached from Bet.
    /// </summary>
    int GetJackpot()
    {
        return Random.Range(1, 5);
    }
    /// <summary>
    /// Gate IDs are laid out as follows. Gates 1 to 6 are single numbers, paying 2, 3 or 4 times
    /// depending on how many dice show that number. Gates 7 to 21 are pairs of distinct numbers
    /// paying 7, and gates 22 to 27 are doubles paying 12. Gates 28 to 41 are totals 4 to 17. Gates
    /// 42 to 47 are specific triples paying 181, and gate 48 is any triple paying 32. Gates 49
    /// (small, total 4 to 10) and 50 (big, total 11 to 17) pay 2 and lose on any triple. The
    /// returned list names every winning gate, whether or not it was bet on.
    /// </summary>
    string CheckGateWin(List<SicboBetGateManager.DataLastBet> databet)
    {
        totalPrize = 0;

        List<int> lstXN = new List<int>();
        lstXN.Add(dice1);
        lstXN.Add(dice2);
        lstXN.Add(dice3);

        string strGateID = string.Empty;

        // Dice 2, 2, 5 (total 9) yield "2,5,14,23,33,49". Gate 2 pays 3 times the bet, gate 5 pays
        // twice and gate 33 pays 8 times.
        for (int i = 1; i <= 6; i++)
        {
            if (lstXN.Contains(i))
            {
                if (lstXN.FindAll(x => x == i).Count == 1)
                {
                    strGateID += UpdatePrizeAndGetGateWin(i, databet, 2);
                }
                else if (lstXN.FindAll(x => x == i).Count == 2)
                {
                    strGateID += UpdatePrizeAndGetGateWin(i, databet, 3);
                }
                else
                {
                    strGateID += UpdatePrizeAndGetGateWin(i, databet, 4);
                }
            }
        }

        if (lstXN.Contains(1) && lstXN.Contains(2))
            strGateID += UpdatePrizeAndGetGateWin(7 , databet, 7);
        if (lstXN.Contains(1) && lstXN.Contains(3))
            strGateID += UpdatePrizeAndGetGateWin(8, databet, 7);
        if (lstXN.Contains(1) && lstXN.Contains(4))
            strGateID += UpdatePrizeAndGetGateWin(9, databet, 7);
        if (lstXN.Contains(1) && lstXN.Contains(5))
            strGateID += UpdatePrizeAndGetGateWin(10, databet, 7);
        if (lstXN.Contains(1) && lstXN.Contains(6))
            strGateID += UpdatePrizeAndGetGateWin(11, databet, 7);
        if (lstXN.Contains(2) && lstXN.Contains(3))
            strGateID += UpdatePrizeAndGetGateWin(12, databet, 7);
        if (lstXN.Contains(2) && lstXN.Contains(4))
            strGateID += UpdatePrizeAndGetGateWin(13, databet, 7);
        if (lstXN.Contains(2) && lstXN.Contains(5))
            strGateID += UpdatePrizeAndGetGateWin(14, databet, 7);
        if (lstXN.Contains(2) && lstXN.Contains(6))
            strGateID += UpdatePrizeAndGetGateWin(15, databet, 7);
        if (lstXN.Contains(3) && lstXN.Contains(4))
            strGateID += UpdatePrizeAndGetGateWin(16, databet, 7);
        if (lstXN.Contains(3) && lstXN.Contains(5))
            strGateID += UpdatePrizeAndGetGateWin(17, databet, 7);
        if (lstXN.Contains(3) && lstXN.Contains(6))
            strGateID += UpdatePrizeAndGetGateWin(18, databet, 7);
        if (lstXN.Contains(4) && lstXN.Contains(5))
            strGateID += UpdatePrizeAndGetGateWin(19, databet, 7);
        if (lstXN.Contains(4) && lstXN.Contains(6))
            strGateID += UpdatePrizeAndGetGateWin(20, databet, 7);
        if(lstXN.Contains(5) && lstXN.Contains(6))
            strGateID += UpdatePrizeAndGetGateWin(21, databet, 7);

        if (lstXN.FindAll(x => x == 1).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(22, databet, 12);
        if (lstXN.FindAll(x => x == 2).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(23, databet, 12);
        if (lstXN.FindAll(x => x == 3).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(24, databet, 12);
        if (lstXN.FindAll(x => x == 4).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(25, databet, 12);
        if (lstXN.FindAll(x => x == 5).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(26, databet, 12);
        if (lstXN.FindAll(x => x == 6).Count >= 2)
            strGateID += UpdatePrizeAndGetGateWin(27, databet, 12);

        // Totals 3 and 18 come only from triple 1 or triple 6 and have no total gate; those rolls
        // win through the single, double and triple gates instead.
        if (dice1 + dice2 + dice3 == 4)
            strGateID += UpdatePrizeAndGetGateWin(28, databet, 63);

        if (dice1 + dice2 + dice3 == 5)
            strGateID += UpdatePrizeAndGetGateWin(29, databet, 32);

        if (dice1 + dice2 + dice3 == 6)
            strGateID += UpdatePrizeAndGetGateWin(30, databet, 19);

        if (dice1 + dice2 + dice3 == 7)
            strGateID += UpdatePrizeAndGetGateWin(31, databet, 13);

        if (dice1 + dice2 + dice3 == 8)
            strGateID += UpdatePrizeAndGetGateWin(32, databet, 9);

        if (dice1 + dice2 + dice3 == 9)
            strGateID += UpdatePrizeAndGetGateWin(33, databet, 8);

        if (dice1 + dice2 + dice3 == 10)
            strGateID += UpdatePrizeAndGetGateWin(34, databet, 7);

        if (dice1 + dice2 + dice3 == 11)
            strGateID += UpdatePrizeAndGetGateWin(35, databet, 7);

        if (dice1 + dice2 + dice3 == 12)
            strGateID += UpdatePrizeAndGetGateWin(36, databet, 8);

        if (dice1 + dice2 + dice3 == 13)
            strGateID += UpdatePrizeAndGetGateWin(37, databet, 9);

        if (dice1 + dice2 + dice3 == 14)
            strGateID += UpdatePrizeAndGetGateWin(38, databet, 13);

        if (dice1 + dice2 + dice3 == 15)
            strGateID += UpdatePrizeAndGetGateWin(39, databet, 19);

        if (dice1 + dice2 + dice3 == 16)
            strGateID += UpdatePrizeAndGetGateWin(40, databet, 32);

        if (dice1 + dice2 + dice3 == 17)
            strGateID += UpdatePrizeAndGetGateWin(41, databet, 63);

        // Only the specific-triple gates pass checkJackpot.
        if (dice1 == 1 && dice2 == 1 && dice3 == 1)
            strGateID += UpdatePrizeAndGetGateWin(42, databet, 181 ,true);
        
        if (dice1 == 2 && dice2 == 2 && dice3 == 2)
            strGateID += UpdatePrizeAndGetGateWin(43, databet, 181, true);
        if (dice1 == 3 && dice2 == 3 && dice3 == 3)
            strGateID += UpdatePrizeAndGetGateWin(44, databet, 181, true);
        if (dice1 == 4 && dice2 == 4 && dice3 == 4)
            strGateID += UpdatePrizeAndGetGateWin(45, databet, 181, true);
        if (dice1 == 5 && dice2 == 5 && dice3 == 5)
            strGateID += UpdatePrizeAndGetGateWin(46, databet, 181, true);
        if (dice1 == 6 && dice2 == 6 && dice3 == 6)
            strGateID += UpdatePrizeAndGetGateWin(47, databet, 181, true);

        if ((dice1 == 1 && dice2 == 1 && dice3 == 1) ||
           (dice1 == 2 && dice2 == 2 && dice3 == 2) ||
           (dice1 == 3 && dice2 == 3 && dice3 == 3) ||
           (dice1 == 4 && dice2 == 4 && dice3 == 4) ||
           (dice1 == 5 && dice2 == 5 && dice3 == 5) ||
           (dice1 == 6 && dice2 == 6 && dice3 == 6))
            strGateID += UpdatePrizeAndGetGateWin(48, databet, 32);

        if (dice1 + dice2 + dice3 >= 4 && dice1 + dice2 + dice3 <= 10)
        {
            if (!(dice1 == dice2 && dice2 == dice3))
                strGateID += UpdatePrizeAndGetGateWin(49, databet, 2);
        }

        if (dice1 + dice2 + dice3 >= 11 && dice1 + dice2 + dice3 <= 17)
        {
            if (!(dice1 == dice2 && dice2 == dice3))
                strGateID += UpdatePrizeAndGetGateWin(50, databet, 2);
        }

        // Each die matches one of the single-number gates, so the string always holds at least one
        // ID and removing the trailing comma leaves a non-empty list.
        strGateID = strGateID.Remove(strGateID.Length - 1);

        return strGateID;
    }
    /// <summary>
    /// Adds BetValue times rate using the first bet entry with this gate ID, so any later entry for
    /// the same gate is ignored. When checkJackpot is set, a bet above 20000 on the gate sets
    /// isGetJackpot. The gate ID plus a comma is returned whether or not a bet exists.
    /// </summary>
    string UpdatePrizeAndGetGateWin(int gateID, List<SicboBetGateManager.DataLastBet> databet , int rate, bool checkJackpot = false)
    {
        string res = string.Empty;

        if(databet.Exists(x => x.GateID == gateID))
        {
            totalPrize += databet.Find(x => x.GateID == gateID).BetValue * rate;
            Debug.Log(gateID + "- " + databet.Find(x => x.GateID == gateID).BetValue * rate );
        }

        if (checkJackpot && databet.Exists(x => x.GateID == gateID))
        {
            if (databet.Find(x => x.GateID == gateID).BetValue > 20000)
                isGetJackpot = true;
        }

        res += gateID + ",";
        return res;
    }
    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Simulates bets locally for trial mode. It keeps a balance, uses the given result or draws one,
 * deducts the total bet and adds prizes computed from the manager's gate config. It returns a
 * response shaped like the server's, which UpdateResultBet can pass to the spin.
 */
using Assets.Scripts.Model.Roulette;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RouletteTrialManager : MonoBehaviour
{
    public long balance;

    void Start()
    {

    }

	public void InitNewGame()
	{
        balance = 200000000;
    }

    public RouletteBetResponseModel BetEvent(List<RouletteBetManager.DataLastBet> dataBet, long totalBet, int result = -1)
    {
        var betResponse = new RouletteBetResponseModel();

        // -1 or any value outside 0 to 37 triggers a random draw; values in range, including 0,
        // are used as given.
        if (result == -1 || result > 37 || result < 0)
            betResponse.slotID = GetRandomResult();
        else
            betResponse.slotID = result;

        // The bet is deducted before the prize is added: a balance of 1000 with a bet of 100 and a
        // prize of 3600 ends at 4500.
        balance -= totalBet;

        betResponse.totalPrizeValue = GetPrize(dataBet, betResponse.slotID);

        balance += betResponse.totalPrizeValue;

        betResponse.balance = balance;

        return betResponse;
    }

    private int GetRandomResult()
    {
        // The integer overload of Random.Range excludes its maximum, so results run from 1 to 37.
        var result = UnityEngine.Random.Range(1, 38);
        return result;
    }

    private long GetPrize(List<RouletteBetManager.DataLastBet> dataBet, int result)
    {
        long prize = 0;
        var listGate = RouletteManager.Instance.GateConfig;
        for (var i = 0; i < dataBet.Count ; i++)
        {
            // Each bet's gate id must exist in GateConfig, and a gate wins when its groups list
            // contains the result.
            var gateInfo = listGate.Find(x => x.id == dataBet[i].GateID);
            if (gateInfo.groups.Exists(x => x == result))
                prize += (gateInfo.multi + 1) * dataBet[i].BetValue;
        }
        return prize;
    }

    void Update()
    {

    }
}

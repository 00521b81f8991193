/*
 * Actions numbered zero to seven; Waiting is zero, so unset reads as Waiting.
 */
namespace Assets.Scripts.Model.XocXoc {

    public enum SedieActions
    {
	    Waiting = 0,
        Bet = 1,
		RemoveBet = 2,
		RegisterBanker = 3,
		UnregisterBanker = 4,
		BankerWeigh = 5,
		BuyAll = 6,
		BuyAHalf = 7
	}
}

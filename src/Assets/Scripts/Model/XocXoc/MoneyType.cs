/*
 * Two money kinds; COIN is zero, so an unset field reads as COIN.
 */
namespace Assets.Scripts.Model.XocXoc {

	public enum MoneyType {

		COIN = 0,
		NORMELOR = 1
	}
}

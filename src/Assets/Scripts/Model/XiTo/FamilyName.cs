/*
 * Hand ranks one to ten by strength; no member is zero, so default matches none.
 */
namespace Assets.Scripts.Model.XiTo {
	public enum FamilyName {

		HighCard = 1,
		OnePair = 2,
		TwoPair = 3,
		ThreeOfAKind = 4,
		Straight = 5,
		Flush = 6,
		FullHouse = 7,
		FourOfAKind = 8,
		StraightFlush = 9,
		RoyalFlush = 10
	}
}

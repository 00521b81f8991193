/*
 * Hand ranks numbered one to ten from weakest to strongest; None is zero and the default.
 */
namespace Assets.Scripts.Model.Poker {

	public enum FamilyName {

		None = 0,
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

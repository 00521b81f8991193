/*
 * A single rule, Normal, which is also this type's zero default.
 */
namespace Assets.Scripts.Model.Poker {

	public enum PokerRules {
		
		Normal = 0
	}
}

/*
 * A single rule, Normal, which is also this type's zero default.
 */
namespace Assets.Scripts.Model.XocXoc {

	public enum SedieRules {
		
		Normal = 0
	}
}

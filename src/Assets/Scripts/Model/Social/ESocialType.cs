/*
 * Implicit values: facebook is zero and so the default, google is one.
 */
namespace Assets.Scripts.Model.Social {

	public enum ESocialType {
		facebook,
		google
	}
}

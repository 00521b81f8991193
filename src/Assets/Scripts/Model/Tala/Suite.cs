/*
 * Suits valued thirteen apart but declared out of order: CO is 39, RO 26.
 */
namespace Assets.Scripts.Model.Tala {
	public enum Suite {

		BICH = 0,
		TEP = 13,
		CO = 39,
		RO = 26
	}
}

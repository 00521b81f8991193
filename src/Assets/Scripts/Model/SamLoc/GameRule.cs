/*
 * Two rule variants; DEM_LA is zero, so an unset field reads as DEM_LA.
 */
namespace Assets.Scripts.Model.SamLoc {

	public enum GameRule {

		DEM_LA = 0,
		NHAT_AN_TAT = 1
	}
}

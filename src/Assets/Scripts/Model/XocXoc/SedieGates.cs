/*
 * Six gates numbered one to six; zero, the default, matches no gate.
 */
namespace Assets.Scripts.Model.XocXoc {
    public enum SedieGates {
        Odd = 1,
        ThreeUp = 2, 
        ThreeDown = 3, 
        Even = 4, 
        FourUp = 5, 
        FourDown = 6
    }
}

/*
 * Declares BauCuaEventRankModel, an empty class with no fields or methods.
 */
namespace Assets.Scripts.Model.BauCua
{
    public class BauCuaEventRankModel
    {
    }
}

/*
 * Declares TopEventTaiXiuModel as an empty class with no members at all.
 */
namespace Assets.Scripts.Model.TaiXiu
{
    public class TopEventTaiXiuModel
    {
    }
}

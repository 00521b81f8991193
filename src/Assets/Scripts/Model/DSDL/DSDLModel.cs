/*
 * Declares DSDLModel as an empty class with no members at all.
 */
namespace Assets.Scripts.Model.DSDL
{
    public class DSDLModel
    {
    }
}

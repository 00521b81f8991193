/*
 * Declares two empty classes, SealNormelorModel and GetListGame, in two namespaces.
 */
namespace Assets.Scripts.Model.BaoMat
{
    public class SealNormelorModel
    {
    }
}

namespace Assets.Scripts.Model.BaoMat.GameBlock
{
    public class GetListGame
    {
    }
}

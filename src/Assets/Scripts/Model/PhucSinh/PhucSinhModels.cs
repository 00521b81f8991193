/*
 * Declares two empty classes for PhucSinh top wins and history data.
 */
namespace Assets.Scripts.Model.PhucSinh
{
    public class PhucSinhTopWinData
    {
    }

    public class PhucSinhHistoryData
    {
    }
}

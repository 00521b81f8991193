/*
 * Account answer shapes; only ResponseImage has a field, its int ErrorCode, and the other classes
 * are empty.
 */
namespace Assets.Scripts.Model
{
    public class TopAccountModel
    {
    }

    public class OttAccountStatitics
    {
    }

    public class ResponseImage
    {
        public int ErrorCode;
    }

    public class HistoryModel
    {
    }

    public class StockAccount
    {
    }
}

/*
 * Declares an empty CheckSMSPlusModel and a VipTradeNormelorModel that holds only a
 * ResponseStatus.
 */
namespace Assets.Scripts.Model.Hoso
{
    public class CheckSMSPlusModel
    {
    }

    public class VipTradeNormelorModel
    {
        public int ResponseStatus;
    }
}

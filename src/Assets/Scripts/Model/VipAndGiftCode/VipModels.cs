/*
 * Response shapes for the gift-code and VIP-account calls. GetVipModel declares no fields, so it
 * carries nothing.
 */
namespace Assets.Scripts.Model.VipAndGiftCode
{
    public class GiftCodeResponse
    {
        public ResponseModel Data;
    }

    public class VIPAccountResponse
    {
        public long AccountID;
        public string Username;
    }

    public class GetVipModel
    {
    }
}

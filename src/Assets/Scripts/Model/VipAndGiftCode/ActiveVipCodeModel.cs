/*
 * Holds the one flag that ActiveVipCode reads to decide whether activation succeeded.
 */
namespace Assets.Scripts.Model.VipAndGiftCode
{
    public class ActiveVipCodeModel
    {
        public bool Authen;
    }
}

/*
 * Lets a tournament AccountModel be assigned wherever the global AccountModel is expected, through
 * an implicit conversion.
 */
namespace Assets.Scripts.Model.Tournament.HangvangTour
{
    /// <summary>A tournament account read as the portal's account (SlotManager.AccountInfo).</summary>
    public partial class AccountModel
    {
        public static implicit operator global::AccountModel(AccountModel account)
        {
            // A null account converts to null instead of throwing.
            if (account == null) return null;
            return new global::AccountModel { AccountID = account.AccountId, UserName = account.UserName, NickName = account.NickName, AvatarID = account.AvatarId, Balance = account.Balance };
        }
    }
}

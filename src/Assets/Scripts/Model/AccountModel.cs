/// <summary>
/// The account as the login, register and account-info answers carry it.
/// </summary>
public partial class AccountModel
{
    public long AccountID;
    public string UserName;
    public string NickName;
    public long NormelorBalance;
    public long CoinBalance;
    public int AvatarID;
    public long GoAccount;
    public int VipMemberType;
    public AccountProfile Profile;
    public bool CaptchaRequired;
    public string Message;
    public int IsOtp;
    public string OtpToken;
    public int RegisterAppOtp;
}

public class AccountProfile
{
    public long TotalVipPoint;
}

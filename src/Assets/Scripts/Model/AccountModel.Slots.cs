/// <summary>
/// The account fields the slot games read.
/// </summary>
public partial class AccountModel
{
    public long Balance;
    public long TotalStar;
}

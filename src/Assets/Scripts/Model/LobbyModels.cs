/// <summary>
/// Declares three classes outside any namespace: a slot room's jackpot fund, a chat message and an
/// account's game profile.
/// </summary>
public class SlotJackpotModel
{
    public int GameID;
    public int RoomID;
    public long JackpotFund;
}

public class ChatMessage
{
    public string i;
    public string n;
    public string c;
    public int v;
    public int a;
}

public class AccountGameProfile
{
    public string Nickname;
    public long TotalMoneyWins;
    public int Avatar;
    public int VerifyTypeID;
}

using Assets.Scripts.Model.CardGameJackpot;

/// <summary>Reads the jackpot notice "accountId,name,value;..." of the chat hub: its first winner, or null.</summary>
public static class JackpotWinner
{
    public static Jackpot Parse(string jackpotMessage)
    {
        var info = jackpotMessage.Split(';')[0].Split(',');
        if (info.Length != 3) return null;
        return new Jackpot { AccountId = long.Parse(info[0]), Username = info[1], JackpotValue = long.Parse(info[2]) };
    }
}

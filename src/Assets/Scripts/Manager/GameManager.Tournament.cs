/// <summary>
/// GameManager's part for the tournament and jackpot web calls.
/// </summary>
public partial class GameManager
{
    /// <summary>Asks for the games' jackpot hours; the answer comes back through GetJackpotSuccess.</summary>
    public void GetJackpotInfo() { Connector.GetJackpotInfo(); }
}

// SCRATCH ONLY (never merged): lets the card games build before the slots and Connector.7 work lands.
public class MultiSlotManager : BSingleton<MultiSlotManager> { }
public partial class GameManager { public void GetJackpotInfo() { } }
public partial class GameManager
{
    public Assets.Scripts.Server.MiniGameHub LuckyWildHub;
    public static System.Collections.Generic.Dictionary<EMiniGame, Assets.Scripts.Model.AutoMiniGame.AutoSlotMiniGame> AutoSlotMiniGames;
}

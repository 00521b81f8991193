namespace Assets.Scripts.Model.AutoMiniGame
{
    public class AutoSlotMiniGame
    {
    }
}

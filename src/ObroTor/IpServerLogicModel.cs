namespace Assets.Scripts.Data
{
    /// <summary>
    /// The address of the fish game's logic server.
    /// </summary>
    public class IpServerLogicModel
    {
        public string IpRaw { get; set; }
    }
}

using DraleTiaPlugin.Hubs;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// the Bau Cua (crab and fish) game's hub at DomainConfig.crabfishv2HubUrl; the portal holds it on GameManager and resets it on logout.
    /// </summary>
    public class BauCuaHub : BaseHub
    {
        public BauCuaHub() : base("crabFishHub")
        {
        }

        public override void Init()
        {
            var url = GameManager.Instance.DomainInfo.crabfishv2HubUrl;
            if (IsInit || string.IsNullOrEmpty(url)) return;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

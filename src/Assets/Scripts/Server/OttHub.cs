using DraleTiaPlugin.Hubs;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// the Oan Tu Ti game's hub at DomainConfig.OttHubUrl; the portal holds it on GameManager and resets it on logout.
    /// </summary>
    public class OttHub : BaseHub
    {
        public OttHub() : base("ottHub")
        {
        }

        public override void Init()
        {
            var url = GameManager.Instance.DomainInfo.OttHubUrl;
            if (IsInit || string.IsNullOrEmpty(url)) return;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

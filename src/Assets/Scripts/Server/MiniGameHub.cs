using DraleTiaPlugin.Hubs;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// the mini games' hub at DomainConfig.MiniGameHubUrl; the portal holds it on GameManager and resets it on logout.
    /// </summary>
    public class MiniGameHub : BaseHub
    {
        public MiniGameHub() : base("miniGameHub")
        {
        }

        public override void Init()
        {
            var url = GameManager.Instance.DomainInfo.MiniGameHubUrl;
            if (IsInit || string.IsNullOrEmpty(url)) return;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

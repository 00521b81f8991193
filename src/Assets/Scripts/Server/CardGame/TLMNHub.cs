/*
 * Connects to the Tien Len hub once, behind the loading overlay. GameManager.CurGame picks the
 * solo or the normal address. CurGame must be set before the first Init, because later calls
 * return before it is read.
 */
namespace Assets.Scripts.Server.CardGame
{
    /// <summary>The Tien Len hub (TlmnHubUrl, or TlmnSoloHubUrl for the two-player game).</summary>
    public class TLMNHub : CardGameHub
    {
        public TLMNHub() : base("tlmnHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            var url = GameManager.Instance.CurGame == GameManager.EGame.TLMNSolo ? GameManager.Instance.DomainInfo.TlmnSoloHubUrl : GameManager.Instance.DomainInfo.TlmnHubUrl;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

/*
 * Connects to the Sam Loc hub once, behind the loading overlay. GameManager.CurGame picks the solo
 * or the normal address. CurGame must be set before the first Init, because later calls return
 * before it is read.
 */
namespace Assets.Scripts.Server.CardGame
{
    /// <summary>The Sam Loc hub (SamLocHubUrl, or SamLocSoloHubUrl for the two-player game).</summary>
    public class SamLocHub : CardGameHub
    {
        public SamLocHub() : base("samLocHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            var url = GameManager.Instance.CurGame == GameManager.EGame.SamLocSolo ? GameManager.Instance.DomainInfo.SamLocSoloHubUrl : GameManager.Instance.DomainInfo.SamLocHubUrl;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

/*
 * A ThreeCardHub named "baicaohub" whose Init, unless IsInit is set, shows loading and starts the
 * client with the configured hub URL and auth cookie.
 */
using UnityEngine;

namespace Assets.Scripts.Server.CardGame
{
    public class BaiCaoHub : ThreeCardHub
    {
        public BaiCaoHub() : base("baicaohub") { }

        public override void Init()
        {
            if (IsInit) return;

            GameManager.Instance.ShowLoading();
            var hubUrl = GameManager.Instance.DomainInfo.BaiCaoHubUrl;
            InitClient(Name, hubUrl, GameManager.Instance.Connector.AuthenCookie, this);
        }
    }
}

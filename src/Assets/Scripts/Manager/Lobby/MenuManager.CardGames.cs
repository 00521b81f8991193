/*
 * Builds the card-game hub for the game MenuManager.ChooseGame picks, before that game's scene
 * loads. Any earlier hub is reset and removed first; then a hub component for the chosen game is
 * added to the persistent GameManager object and stored as CurGameHub. A game with no case here,
 * such as XocXoc or a slot, ends with no hub.
 */
using Assets.Scripts.Server;
using Assets.Scripts.Server.CardGame;

public partial class MenuManager
{
    /// <summary>A card game's hub, on the persistent GameManager object; Poker's is also GameManager.PokerHub.</summary>
    partial void CreateGameHub(GameManager.EGame game)
    {
        var manager = GameManager.Instance;
        // Destroy only removes the component at the end of the frame, so the reference is cleared
        // at once so that nothing reaches the old hub.
        if (manager.CurGameHub != null)
        {
            manager.CurGameHub.Reset();
            Destroy(manager.CurGameHub);
            manager.CurGameHub = null;
        }
        switch (game)
        {
            case GameManager.EGame.BaCay:
                manager.CurGameHub = manager.gameObject.AddComponent<ThreeCardHub>();
                break;
            case GameManager.EGame.BaiCao:
                manager.CurGameHub = manager.gameObject.AddComponent<BaiCaoHub>();
                break;
            case GameManager.EGame.Poker:
                manager.CurGameHub = manager.PokerHub = manager.gameObject.AddComponent<PokerHub>();
                break;
            case GameManager.EGame.XiTo:
                manager.CurGameHub = manager.gameObject.AddComponent<XiToHub>();
                break;
            case GameManager.EGame.Lieng:
                manager.CurGameHub = manager.gameObject.AddComponent<LiengHub>();
                break;
            // Each solo table shares its full-table game's hub, and CurGame still tells the two
            // apart.
            case GameManager.EGame.Tala:
            case GameManager.EGame.TalaSolo:
                manager.CurGameHub = manager.gameObject.AddComponent<TalaHub>();
                break;
            case GameManager.EGame.MauBinh:
                manager.CurGameHub = manager.gameObject.AddComponent<MauBinhHub>();
                break;
            case GameManager.EGame.TLMN:
            case GameManager.EGame.TLMNSolo:
                manager.CurGameHub = manager.gameObject.AddComponent<TLMNHub>();
                break;
            case GameManager.EGame.SamLoc:
            case GameManager.EGame.SamLocSolo:
                manager.CurGameHub = manager.gameObject.AddComponent<SamLocHub>();
                break;
        }
    }
}

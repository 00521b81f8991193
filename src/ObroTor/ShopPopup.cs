namespace ObroTor
{
    /// <summary>
    /// The exchange window; it opens on one exchange, or for a viewer who has no seat.
    /// </summary>
    public class ShopPopup : BasePopup
    {
        public SHOP_STATE state;
        public bool isViewer;

        public void Show(SHOP_STATE state)
        {
            this.state = state;
            isViewer = state == SHOP_STATE.VIEWER;
            base.OnShow();
        }
    }
}

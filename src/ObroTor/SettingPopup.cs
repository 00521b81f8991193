namespace ObroTor
{
    /// <summary>
    /// The settings window.
    /// </summary>
    public class SettingPopup : BasePopup
    {
        public void Show()
        {
            base.OnShow();
        }
    }
}

namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// Starts a spin: the reels turn and the server (or, in trial play, a stored result) answers.
    /// </summary>
    public class NormalGameManager : BSingleton<NormalGameManager>
    {
        public string ListLines;
        public bool IsAutoSpin;

        public void Spin()
        {
            var slot = SlotManager<VQRNewManager>.Instance;
            slot.Container.Off_BtnSpin();
            slot.Container.Off_BtnAutoSpin();
            slot.Container.DisablePlayButtons();
            DrawLine.Instance.HideAllLine();
            SpinManager.Instance.OnclickStartSpin();
            if (MenuManager.IsPlayReal)
            {
                slot.Hub.Spin(ListLines, slot.MerchantId);
            }
            else
            {
                VQRTrialManager.Instance.RandomResult();
            }
        }
    }
}

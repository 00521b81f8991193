namespace Normelor.Slot
{
    /// <summary>
    /// A slot screen that shows its game's messages (IShowMessage) in the portal's message panel.
    /// </summary>
    public class SlotMessages : UnityEngine.MonoBehaviour, IShowMessage
    {
        public void ShowMessage(string message, float time = 3f)
        {
            GameManager.Instance.ShowMessage(message, time);
        }

        public void HideMessage()
        {
            if (GameManager.Instance.Message != null)
            {
                GameManager.Instance.Message.Hide();
            }
        }

        public void ClearMessage()
        {
            HideMessage();
        }
    }
}

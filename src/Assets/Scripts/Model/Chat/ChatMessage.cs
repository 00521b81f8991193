/*
 * Declares NotifyModel, which pairs an int GameID with a message text.
 */
namespace Assets.Scripts.Model.Chat
{
    public class NotifyModel
    {
        public int GameID;
        public string Message;
    }
}

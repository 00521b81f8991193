/*
 * Declares EventBombModel, which carries a long bombID and an int remainWait.
 */
namespace Assets.Scripts.Model.Event.EventBomb
{
    public class EventBombModel
    {
        public long bombID;
        public int remainWait;
    }
}

namespace ObroTor
{
    /// <summary>
    /// The portal's counting number text, started from a given value.
    /// </summary>
    public class ObroTorTextNumberUpHelper : TextNumberHelper
    {
        public void StartIncreaseTo(long to, float duration, long from)
        {
            SetCurNum(from);
            StartIncreaseTo(to, duration);
        }
    }
}

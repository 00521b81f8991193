namespace CytaLor
{
    /// <summary>The fish game's counting number: the portal's TextNumberHelper under the name it calls.</summary>
    public class TextNumberUpHelper : TextNumberHelper
    {
        public void IncreaseTo(long value)
        {
            StartIncreaseTo(value);
        }
    }
}

/*
 * Data shapes for the Xi To game: a card with its visibility, number, suit and ordinal value, a
 * bet action paired with an amount, and an automatic action paired with a validity flag and a
 * value.
 */
namespace Assets.Scripts.Model.XiTo
{
    public class Card
    {
        /// <summary>
        /// Leaves every property at its default, so Visible is false and the numbers are 0 until
        /// they are set.
        /// </summary>
        public Card()
        {
        }

        public Card(bool visible, int cardNumber, Suite cardSuite, int ordinalValue)
        {
            Visible = visible;
            CardNumber = cardNumber;
            CardSuite = cardSuite;
            OrdinalValue = ordinalValue;
        }

        public bool Visible { get; set; }
        public int CardNumber { get; set; }
        public Suite CardSuite { get; set; }
        public int OrdinalValue { get; set; }
    }

    public class PokerActionDetail
    {
        public PokerActions Action { get; set; }
        public long Amount { get; set; }
    }

    public class PokerAutoDetail
    {
        public PokerAuto Action { get; set; }
        public bool Valid { get; set; }
        public long Value { get; set; }
    }
}

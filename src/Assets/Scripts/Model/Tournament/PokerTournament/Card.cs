/*
 * Represents a card built from an ordinal value, with number, suit, face-up and draggable state
 * set separately.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
    public class Card
    {
        /// <summary>
        /// Sets only OrdinalValue; CardNumber and CardSuite keep their defaults until they are
        /// assigned.
        /// </summary>
        public Card(int ordinalValue)
        {
            OrdinalValue = ordinalValue;
        }

        public bool Flip { get; set; }
        public bool IsDraggable { get; set; }
        public int CardNumber { get; set; }

        public Suite CardSuite { get; set; }

        public int OrdinalValue { get; set; }
    }
}

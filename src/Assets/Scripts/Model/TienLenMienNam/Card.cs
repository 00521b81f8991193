using System;

namespace Assets.Scripts.Model.TienLenMienNam
{
    /// <summary>
    /// Neither OrdinalValue nor Flip takes part in ordering, and a null other throws on the first
    /// member access.
    /// </summary>
    public class Card : IComparable<Card>
    {
        public bool Flip { get; set; }
        public bool IsDraggable { get; set; }
        public int CardNumber { get; set; }
        public Suite CardSuite { get; set; }
        public int OrdinalValue { get; set; }

        /// <summary>
        /// Hàm so sánh 2 quân bài CompareTo Quân có giá trị nhỏ hơn trả về giá trị bé hơn 0
        /// </summary>
        /// <param name="other">Đối tượng so sánh</param>
        /// <returns>Trả về kết quả so sánh</returns>
        public int CompareTo(Card other)
        {
            // Orders by CardNumber first and uses the suit only to break ties, so two cards
            // compare equal only when both number and suit match.
            if (CardNumber == other.CardNumber)
            {
                // Suite is an enum, so the tie-break follows its declared numeric order.
                return CardSuite.CompareTo(other.CardSuite);
            }
            return CardNumber.CompareTo(other.CardNumber);
        }
    }
}

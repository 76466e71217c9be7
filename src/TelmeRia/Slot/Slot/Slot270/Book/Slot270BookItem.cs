/*
 * Immutable card record holding an id, a type string and a numeric value, all set in the
 * constructor.
 */
namespace TelmeRia.Slot.Slot.Slot270.Book
{
    public class Slot270BookItem
    {
        public int CardId { get; }

        public string CardType { get; }

        public double CardValue { get; }

        public Slot270BookItem(int cardId, string cardType, double cardValue)
        {
            CardId = cardId;
            CardType = cardType;
            CardValue = cardValue;
        }
    }
}

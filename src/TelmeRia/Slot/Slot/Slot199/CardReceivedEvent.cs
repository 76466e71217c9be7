/*
 * Immutable event carrying one card id, set only through the constructor.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class CardReceivedEvent
    {
        public int Id { get; }

        public CardReceivedEvent(int id)
        {
            Id = id;
        }
    }
}

using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot163.Base
{
    /// <summary>
    /// The page of the book in play is another one: Page (its chests' biggest prizes in maxBonusPrizes).
    /// </summary>
    public class BookPageChanged
    {
        public BookPage Page { get; }

        public BookPageChanged(BookPage page)
        {
            Page = page;
        }
    }
}

/*
 * Event holding the given list of landed card ids by reference, not as a copy.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class CardsLandedOnPositionEvent
    {
        public IList<int> LandedCards { get; }

        public CardsLandedOnPositionEvent(IList<int> landedCards)
        {
            LandedCards = landedCards;
        }
    }
}

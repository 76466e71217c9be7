/*
 * Converts reel and line to a position and lists positions affected from a position.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    internal interface IFireworkPositionsCalculator
    {
        int GetPosition(int reel, int line);
        IList<int> GetAffectedPositions(int position);
    }
}

/*
 * Game field edits: random fill, icon removal by reel and line, chip clearing, and offset list
 * substitution.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot269.Chips
{
    internal interface IGameFieldModifier
    {
        void SetRandomIcons();
        void RemoveIcon(int reel, int line);
        void ClearChips(IList<int> chips);
        void SubstituteList(IList<int> originalIcons, int offset);
    }
}

/*
 * Changes a grid of visible reel icon ids in place, returning nothing.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.IconEnumerator
{
    public interface IViewReelsModifier
    {
        void Modify(List<List<int>> viewReels);
    }
}

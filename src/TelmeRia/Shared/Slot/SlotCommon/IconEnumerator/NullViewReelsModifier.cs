using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.IconEnumerator
{
    /// <summary>
    /// Leaves the view reels as they are.
    /// </summary>
    public class NullViewReelsModifier : IViewReelsModifier
    {
        public void Modify(List<List<int>> viewReels)
        {
        }
    }
}

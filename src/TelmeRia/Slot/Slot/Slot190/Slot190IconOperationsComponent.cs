/*
 * Swaps in the reel engine's icon enumerator, cast to a moving enumerator, as the base class's
 * icon enumerator.
 */
using TelmeRia.Slot.Slot.Slot124;

namespace TelmeRia.Slot.Slot.Slot190
{
    public class Slot190IconOperationsComponent : Slot124IconOperationsComponent
    {
        protected override void InitIconEnumerator()
        {
            _iconEnumerator = (IIconMovingEnumerator)_reelEngine.IconEnumerator;
        }
    }
}

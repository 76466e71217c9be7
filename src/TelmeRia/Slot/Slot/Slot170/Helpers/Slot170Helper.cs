/*
 * Supplies respin helpers: it exposes the sticky icon helper given at construction and treats
 * every engine index except 0 and 5 as a respin engine.
 */
using TelmeRia.Slot.Interfaces;

namespace TelmeRia.Slot.Slot.Slot170.Helpers
{
    internal class Slot170Helper : IRespinHelper
    {
        public Slot170Helper(IStickyIconHelper stickyIconHelper)
        {
            StickyIconHelper = stickyIconHelper;
        }

        public IStickyIconHelper StickyIconHelper { get; }

        public bool IsRespinEngine(int index)
        {
            return index != 0 && index != 5;
        }
    }
}

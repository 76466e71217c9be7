/*
 * Icon id groups for Slot252: giant icons, progressive jackpot ids, and landed icons split into
 * small and giant.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Icons
{
    internal interface ISlot252IconsDataProvider
    {
        public IReadOnlyList<int> GiantIconsIds { get; }
        public IList<int> JackpotProgressiveIds { get; }
        
        public IList<int> AllLandedIconsIds { get; }
        public IList<int> SmallLandedIconsIds { get; }
        
        public IList<int> GiantLandedIconsIds { get; }
    }
}

/*
 * Switches the icon enumerator's spinning reels to the transposed reels of the set whose id
 * matches the given id.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.SlotCommon.Slot240;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins
{
    public class Slot240SpinnedReelsComponent : SlotComponent, ISpinnedReelsComponent
    {
        private readonly IReelSets _sets;

        public Slot240SpinnedReelsComponent(IReelSets sets)
        {
            _sets = sets;
        }

        public void SetSpinnedReels(int iconsSetId)
        {
            // SingleOrDefault yields null when no set matches, which leaves the reels unchanged,
            // and throws if two sets share the id.
            var set = _sets.Sets.SingleOrDefault(x => x.SetId == iconsSetId);

            if (set != null)
            {
                MachineEnvironment.IconEnumerator.SetSpinedReels(set.GetTransposedReels());
            }
        }
    }
}

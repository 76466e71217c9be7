/*
 * Plays the free-spins icon animation on the nudged reels once they stop, and then hands control
 * to the ordinary finish.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// Free-spins nudging: the x2/x3/x4 nudging icons are nudged like the ordinary one, then
    /// animated and swapped for their wild counterparts.
    /// </summary>
    public class Slot124FreeSpinsNudgingComponent : Slot124OrdinaryNudgingComponent
    {
        private readonly IIconFreeSpinsOperationsComponent _iconOperationsComponent;

        public Slot124FreeSpinsNudgingComponent(IIconFreeSpinsOperationsComponent iconOperationsComponent,
            ISlotActionsHelper slotActionsHelper, IList<int> nudgingIcons)
            : base(iconOperationsComponent, slotActionsHelper, nudgingIcons)
        {
            _iconOperationsComponent = iconOperationsComponent;
        }

        protected override async Task OnReelsNudgedAsync(Awaiter<bool> awaiter, IEnumerable<Slot124NudgingData> nudgingItems)
        {
            try
            {
                // The animation is awaited before the base step, so the view reels are updated
                // only after it ends.
                await _iconOperationsComponent.StartIconsAnimation(nudgingItems);
            }
            finally
            {
                // Because this sits in finally, it runs even if the animation throws, so the view
                // reels are still updated and the held awaiter is still released.
                await base.OnReelsNudgedAsync(awaiter, nudgingItems);
            }
        }
    }
}

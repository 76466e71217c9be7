/*
 * Reuses the Slot163 bonus-start flow, passing false as the base's second constructor argument,
 * and adds one tweak to the start parameters the base builds.
 */
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.SlotCommon.Slot163;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot179
{
    class Slot179StartBonusComponent : Slot163StartBonusComponent
    {
        public Slot179StartBonusComponent(Slot163RequestHelperComponent requestHelper) : base(requestHelper, false) { }

        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            MinigameStartParams startParams = base.GetStartParams(isRestored, bonusId);
            // Only a StartRound above zero forces ClearScreen on; at 0, ClearScreen keeps whatever
            // value the base gave it.
            if (startParams.StartRound > 0)
            {
                startParams.ClearScreen = true;
            }

            return startParams;
        }
    }
}

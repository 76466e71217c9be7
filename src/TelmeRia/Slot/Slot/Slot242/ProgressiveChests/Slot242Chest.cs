/*
 * Slot237 chest variant that sets DelayBeforeSubstitute to 4250 and picks the update animation in
 * three cases. A chest win plays the previous step's win action, a changed step plays the new
 * step's animation, and otherwise the current step's update animation plays.
 */
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot242.ProgressiveChests
{
    internal class Slot242Chest : Slot237Chest
    {
        protected override int DelayBeforeSubstitute
        {
            get { return 4250; }
        }

        public Slot242Chest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator, int chestId, int progressiveId, int wildId)
            : base (chestHolder, flyingObjectActivator, chestId, progressiveId, wildId)
        {}

        public override AbstractIntervalAction GetUpdateAnimation()
        {
            // The win check comes first and uses _prevStep, so a win overrides any step change.
            if (_isChestWin)
            {
                return _steps[_prevStep].WinAction;
            }

            if (_currentStep != _prevStep)
            {
                return _steps[_currentStep].AnimAction;
            }

            return _steps[_currentStep].UpdateAnimation;
        }
    }
}

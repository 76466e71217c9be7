/*
 * Sets the super wheel indicator to match the current condition when the component initializes,
 * without playing the activation sound.
 */
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetIndicatorInitComponent : SlotComponent
    {
        private readonly Slot277AverageBetIndicatorController _averageBetIndicatorController; 

        public Slot277AverageBetIndicatorInitComponent(Slot277AverageBetIndicatorController averageBetIndicatorController)
        {
            _averageBetIndicatorController = averageBetIndicatorController;
        }

        public override void Initialize()
        {
            // Base initialization runs before the indicator is updated.
            base.Initialize();
            _averageBetIndicatorController.UpdateIndicator();
        }
    }
}

/*
 * Plays the base welcome sound on slot start unless the last spin result was a scatter, in which
 * case nothing plays here.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot164
{
    internal class Slot164WelcomeSoundComponent : WelcomeSoundComponent
    {
        public override void OnSlotStarted()
        {
            if (_responseWrapper.GameResponse.lastSpinResult.scatter)
            {
                return;  //  wheel of fortune scatter bonus sound
            }

            base.OnSlotStarted();
        }
    }
}

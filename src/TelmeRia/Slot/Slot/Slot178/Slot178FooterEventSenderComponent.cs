/*
 * Filters win messages for re-spin play: the inherited sender is skipped while the re-spin
 * detector reports an active sequence that is past its first re-spin.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137.Footer;

namespace TelmeRia.Slot.Slot.Slot178
{
    internal class Slot178FooterEventSenderComponent : Slot137FooterEventSenderComponent
    {

        private readonly IActivityReSpinDetector _detector;

        public Slot178FooterEventSenderComponent(IActivityReSpinDetector detector)
        {
            _detector = detector;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // The first re-spin still sends, as do all spins outside re-spins.
            if (_detector.IsActive(current.ViewReels, current, previous)&&!_detector.IsFirstReSpin(current,previous)) 
            {
                return;
            }
            
            base.SendWinMessage(current, previous);
        }
    }
}

/*
 * Extends the Slot203 reel-format component with a free-spins background on the locked-reels node.
 * When a request is about to be made, a response with free spins posts "zone_3" and any other
 * response posts "default". Reaching the end of free spins also posts "default". Handlers are
 * attached in Initialize and detached in Unsubscribe.
 */
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.SlotCommon.Slot203;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot234
{
    public class Slot234ChangeReelFormatComponent : Slot203ChangeReelFormatComponent
    {
        public Slot234ChangeReelFormatComponent(Slot203Config config, Slot203Helper slotHelper) : base(config, slotHelper)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            GameStateMachine.MakeRequest.ParamedEntering += MakeRequestOnParamedEntering;

            GameStateMachine.EndOfFreeSpins.Entered += HideFreeSpinsBg;
        }

        private void MakeRequestOnParamedEntering(TelmeRia.Core.ReelNetAPI.SpinResponse current, TelmeRia.Core.ReelNetAPI.SpinResponse previous)
        {
            // A null current response leaves the background unchanged.
            if (current != null)
            {
                // For example, a response with two free spins shows the background, and one with
                // zero hides it.
                if (current.FreeSpins.Count > 0)
                {
                    ShowFreeSpinsBg();
                }
                else
                {
                    HideFreeSpinsBg();
                }
            }
        }

        private void ShowFreeSpinsBg()
        {
            _lockedReels.PostStateMachineEvent("zone_3");
        }

        private void HideFreeSpinsBg()
        {
            _lockedReels.PostStateMachineEvent("default");
        }

        public override void Unsubscribe()
        {
            // Guarded because the state machine may be null here; the base Unsubscribe runs in
            // either case.
            if( GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntering -= MakeRequestOnParamedEntering;
                GameStateMachine.EndOfFreeSpins.Entered -= HideFreeSpinsBg;
            }

            base.Unsubscribe();

        }

    }
}

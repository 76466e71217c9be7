/*
 * Extends the base respin and free-spin animation component by wiring two transitions of the game
 * state machine to the base stop-to-respins animation. The normal scatter-to-respins transition
 * and its recovery counterpart share that animation, which is built lazily from the current
 * response.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot191.StateMachine;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Slots.Common.Machines;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot190.Animations;
using TelmeRia.Slot.Common.Denomination;
using Monosyne.Utils;
using Monosyne.Ext;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot196;

namespace TelmeRia.Slot.Slot.Slot191
{
    internal class Slot191RespinFreeSpinAnimationComponent : Slot190RespinFreeSpinAnimationComponent
    {
        public Slot191RespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            var stateMachine = MachineEnvironment.GetGameStateMachine<Slot191GameStateMachine<SpinResponse>>();
            // The lambda reads CurrentResponse when the animation is requested, not at
            // initialization, so it uses the response of the spin being played.
            stateMachine.ScatterToBeginRespins.SetLazyAnimation(() => StopToBeginRespinsAnimation(CurrentResponse));
            stateMachine.ScatterToRespinsRecovery.SetLazyAnimation(() => StopToBeginRespinsAnimation(CurrentResponse));
        }
    }
}

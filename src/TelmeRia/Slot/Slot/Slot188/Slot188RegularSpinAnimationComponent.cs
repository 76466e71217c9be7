/*
 * Builds the stop and win-line actions for regular spins. Before the stop action is created, the
 * landing animators receive the spin response. Stopping then uses Slot177SlotStopAction with the
 * first anticipator. Win-line animation runs only after anticipation has been stopped.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot177.Animations;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Actions.Anticipators;

namespace TelmeRia.Slot.Slot.Slot188
{
   internal class Slot188RegularSpinAnimationComponent : Actions.Lines.Animations.RegularSpinAnimationComponent
   {
      private readonly IList<ILandingAnimator> _landingAnimators;

      public Slot188RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
      {
         _landingAnimators = landingAnimators;
      }

      protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
      {
         // Runs before the stop action is built, so the animators already hold the response when
         // reels land.
         BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
         return new Slot177SlotStopAction(MachineEnvironment.ReelEngine,
            response.ViewReels,
            GetRegularSpinConfig(),
            MachineEnvironment.GameConfig.AnticipationConfig,
            GetRegularSoundModel(),
            MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
            _landingAnimators,
            1,
            LandingAnimationState.Up);
      }

      protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
      {
         // Sequencing this ahead of the base line animation guarantees anticipation effects end
         // before win lines play.
         var first = new StopAnticipationAction(MachineEnvironment.ReelEngine,  MachineEnvironment.AnticipatorActivator.FirstOrDefault(), MachineEnvironment.GameConfig.AnticipationConfig);
         AbstractIntervalAction second = base.CreateLineAnimation(response, soundModelFactory);
         return new SequenceInterval(first, second);
      }
   }
}

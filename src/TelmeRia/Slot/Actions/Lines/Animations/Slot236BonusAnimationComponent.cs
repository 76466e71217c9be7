/*
 * Replaces the bonus animation's slot stop step with one that plays landing animations. It first
 * passes the Stop game state and the injected landing animators to
 * BaseLandingAnimator.ProcessResponse. It then builds a sequential anticipated stop from the
 * response's view reels.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
	internal class Slot236BonusAnimationComponent : BonusAnimationComponent
	{
		private readonly IList<ILandingAnimator> _landingAnimators;

		public Slot236BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
		{
			_landingAnimators = landingAnimators;
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
		{
			// Runs when the stop action is created, not when it plays.
			BaseLandingAnimator.ProcessResponse<SpinResponse>(GameStateMachine.Stop, _landingAnimators);
			// FirstOrDefault passes null when the anticipator activator list is null or empty.
			return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0, MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), _landingAnimators);
		}
	}
}

/*
 * Regular spin stop that first passes the Stop state and the landing animators to
 * BaseLandingAnimator.ProcessResponse. It then returns a stop action that receives the same
 * animators, the regular spin config and sounds, and the anticipation config.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot154.Animation
{
	internal class Slot154RegularSpinAnimationComponent : RegularSpinAnimationComponent
	{
		private readonly IList<ILandingAnimator> _landingAnimators;

		public Slot154RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
		{
			_landingAnimators = landingAnimators;
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
		{
			BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
			// FirstOrDefault yields null when there is no anticipator activator, and that null is
			// passed into the stop action.
			return new Slot144SlotStopActionWithLanding(MachineEnvironment.ReelEngine, response.ViewReels,
				GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
				MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
				_landingAnimators, 1, 0);
		}
	}
}

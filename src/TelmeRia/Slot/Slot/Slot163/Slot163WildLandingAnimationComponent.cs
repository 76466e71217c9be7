/*
 * Landing animation for Slot163 wild icons. When one lands, a flying object starts from that
 * engine, reel and line, and when it finishes it sends KeyLandingEnded asynchronously.
 */
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot163;

namespace TelmeRia.Slot.Slot.Slot163
{
	internal class Slot163WildLandingAnimationComponent : Slot125WildLandingAnimationComponent
	{
		public Slot163WildLandingAnimationComponent(int engineIndex, bool playLandingAfterStopPressed, params int[] iconsIds)
			: base(engineIndex, playLandingAfterStopPressed, iconsIds)
		{
		}

		protected override void OnLandingStarted(int engineIndex, int reelIndex, int lineIndex, int iconId)
		{
			System.Action autostop = () => MachineEnvironment.EventAggregator.SendMessageAsync<Slot163Events.KeyLandingEnded>();
			FlyingObjectActivator.StartFlying(engineIndex, reelIndex, lineIndex, null, autostop);
		}
	}
}

/*
 * Groups the Domino feature messages: an awaitable map-show request with an animation flag, and an
 * empty bet-upgrade signal.
 */
namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
	using TelmeRia.Shared.Slot.Common.Events;

	public class DominoEvents
	{
		public class ShowMapEvent : AwaitEvent
		{
			public readonly bool ShowAnimation;

			public ShowMapEvent(bool showAnimation = false)
			{
				ShowAnimation = showAnimation;
			}
		}

		public class UpgradeBetEvent
		{
		}
	}
}

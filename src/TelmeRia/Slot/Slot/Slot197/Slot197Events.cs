/*
 * Message types for the event aggregator. Most carry no data and signal by their type alone. The
 * rest carry a prize index, the replaced icons or an updated spin response.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot197.Scoops;

namespace TelmeRia.Slot.Slot.Slot197
{
	internal class Slot197Events
	{
		public class MysteryMiniGameReceived
		{
		}

		public class MysteryMiniGameEnded
		{
		}

		public class ScoopsAnimationFinished
		{
		}

		public class PrizePopupClosed
		{
		}

		public class MysteryMiniGamePrizeShowed
		{
			public int Index { get; }

			public MysteryMiniGamePrizeShowed(int index)
			{
				Index = index;
			}
		}

		/// <summary>
		/// The icon enumerator stores this list to blank start positions. The footer also treats
		/// this event as the start of the feature.
		/// </summary>
		public class IconsReplaced
		{
			public IList<Slot197FallenIcon> Icons { get; }

			public IconsReplaced(IList<Slot197FallenIcon> icons)
			{
				Icons = icons;
			}
		}

		public class ResponseUpdated
		{
			public SpinResponse Response { get; }

			public ResponseUpdated(SpinResponse response)
			{
				Response = response;
			}
		}
	}
}

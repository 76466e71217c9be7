/*
 * Finds which reels of the current spin response are full wilds and whether their number is even.
 * The walking, disappearing and replace workers all read it.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276WildReelDataProvider
	{
		private readonly IResponseProvider<SpinResponse> _response;
		
		private readonly ISlot276RegularConfig _config;

		public Slot276WildReelDataProvider(IResponseProvider<SpinResponse> response, ISlot276RegularConfig config)
		{
			_response = response;
			_config = config;
		}

		/// <summary>
		/// Each call rescans the current response, so the result follows whichever response is
		/// current at call time.
		/// </summary>
		public IList<int> GetWildReels()
		{
			List<int> wildReels = new List<int>();
			for (int i = 0; i < _config.ReelCount; i++)
			{
				// A reel counts only if every visible cell is the configured wild icon. With wild
				// icon 9, the column [9, 9, 9] qualifies, but [9, 4, 9] does not.
				if (_response.Current.ViewReels[i].All(x => x == _config.WildIcon))
				{
					wildReels.Add(i);
				}
			}
			
			return wildReels;
		}

		public bool IsEvenReelsCount()
		{
			var wildReels = GetWildReels().Count;
			
			// Zero wild reels count as even.
			return wildReels % 2 == 0;
		}
	}
}

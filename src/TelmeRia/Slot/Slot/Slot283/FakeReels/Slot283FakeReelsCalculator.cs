/*
 * Builds the reel strips shown while the reels spin, so that the diamond runs reflect the chosen
 * feature bet. GetFakeReels returns the configured strips unchanged at the highest bet. Below
 * that, Corrector copies each strip, and FindAndReplace rewrites every run of that reel's diamond
 * icon so that some cells become the empty diamond, more of them the lower the bet.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using System.Collections.Generic;
using System.Linq;
namespace TelmeRia.Slot.Slot.Slot283.FakeReels
{
	internal class Slot283FakeReelsCalculator
	{
		private readonly FeatureBetFeatureManager _betManager;

		private readonly Slot283FakeReelsConfig _fakeReelsConfig;

		private readonly Slot283SlotParams _slotParams;

		private readonly Slot273RegularConfig _regularConfig;

		/// <summary>
		/// Index of the last feature bet value; with four values it is 3.
		/// </summary>
		private int LastBetIndex => _betManager.FeatureBetValues.Count - 1;

		private int LineCount => _slotParams.Params[_regularConfig.RegularEngineIndex].LineCount;

		public Slot283FakeReelsCalculator(Slot283FakeReelsConfig fakeReelsConfig, FeatureBetFeatureManager betManager, IGraphicsSlotParams slotParams, Slot273RegularConfig regularConfig)
		{
			_fakeReelsConfig = fakeReelsConfig;
			_betManager = betManager;
			_slotParams = slotParams as Slot283SlotParams;
			_regularConfig = regularConfig;
		}

		public List<List<int>> GetFakeReels()
		{
			// At or above the last bet no cell needs emptying, so the config lists themselves are
			// returned without copying.
			if (_betManager.FeatureBetId >= LastBetIndex)
			{
				return _fakeReelsConfig.SpinedReels;
			}
			return Corrector();
		}

		private List<List<int>> Corrector()
		{
			List<List<int>> reels = new List<List<int>>();
			for (int i = 0; i < _fakeReelsConfig.SpinedReels.Count; i++)
			{
				// ToList copies the strip, so the config reels stay intact for later calls made
				// with a different bet.
				List<int> reel = _fakeReelsConfig.SpinedReels[i].ToList();
				FindAndReplace(i, reel);
				reels.Add(reel);
			}
			return reels;
		}

		/// <summary>
		/// Each diamond run of LineCount cells becomes a shuffled mix; e.g. last index 3, bet 1,
		/// LineCount 3: emptiesLeft 2 gives empty, empty, diamond.
		/// </summary>
		private void FindAndReplace(int reelId, List<int> reel)
		{
			// The distance from the top bet is the number of cells per run that become empty; at
			// zero or below the whole run stays diamond. If it reaches LineCount the whole run is
			// emptied, e.g. last index 5, bet 0, LineCount 3 gives three empties.
			int emptiesLeft = LastBetIndex - _betManager.FeatureBetId;
			int icon = _fakeReelsConfig.DiamondsByReels[reelId];
			List<int> runCells = new List<int>();
			for (int i = 0; i < LineCount; i++)
			{
				runCells.Add((emptiesLeft <= 0) ? icon : _fakeReelsConfig.EmptyDiamond);
				emptiesLeft--;
			}
			int searchStart = 0;
			int matchIndex = 0;
			while (true)
			{
				matchIndex = reel.FindIndex(searchStart, (int i) => i == icon);
				if (matchIndex < 0)
				{
					break;
				}
				reel.RemoveRange(matchIndex, LineCount);
				reel.InsertRange(matchIndex, from i in runCells
					orderby RandomUtils.Next()
					select i);
				// Skips past the inserted run, which may still hold the diamond, so the search
				// never matches a cell it just wrote and the loop ends.
				searchStart = matchIndex + LineCount;
			}
		}
	}
}

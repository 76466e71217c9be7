/*
 * Icon enumerator that can force whole reels to one wild icon. EnableWildReels sets per-reel flags
 * from the right, and GetNext checks those flags after win tapes and before the spun reel data.
 */
using ReelsEngine;
using System;

namespace TelmeRia.Slot.Slot.Slot119
{
	public class Slot119IconEnumerator : DefaultIconEnumerator
	{
		/// <summary>
		/// One flag per reel; true makes GetNext return the wild reel icon for that reel.
		/// </summary>
		protected readonly Boolean[] _wildReels;
		private int _wildReelIconId;

		public Slot119IconEnumerator(Int32 reelCount, Int32 lineCount, int wildReelIconId) : base(reelCount, lineCount)
		{
			_wildReels = new Boolean[reelCount];
			_wildReelIconId = wildReelIconId;
		}

		public virtual void EnableWildReels(Int32 count)
		{
			// Walks from the last reel down, marking the rightmost count reels and clearing the
			// rest; with 5 reels and count 2, reels 4 and 3 become wild. A count of 0 or less
			// clears every flag.
			for (Int32 i = reelCount - 1; i >= 0; i--)
				_wildReels[i] = count-- > 0;
		}

		public void DisableAllWildReels()
		{
			for (int i = 0; i < _wildReels.Length; i++)
				_wildReels[i] = false;
		}

		public override Int32 GetNext(Int32 reelIndex, UInt32 enumerationIndex)
		{
			// Checks in this order: a mapped win position returns its win tape icon, then a wild
			// reel returns the wild id, then spun reel rows are cycled by enumerationIndex modulo
			// their count. With no spun reels, or a row too short for the reel, it returns 0.
			if (spinedReels.Count > 0)
			{
				Int32 winIndex = -1;
				if (mappedWinIndex[reelIndex] != null)
					winIndex = Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
				if (winIndex != -1)
					return winTapes[reelIndex][winIndex];
				if (_wildReels[reelIndex])
					return _wildReelIconId;
				Int32 spinedReelIndex = (Int32) (enumerationIndex % spinedReels.Count);
				if (reelIndex < spinedReels[spinedReelIndex].Count)
					return spinedReels[spinedReelIndex][reelIndex];
			}
			return 0;
		}
	}
}

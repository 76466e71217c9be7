/*
 * Icon enumerator that can randomise one reel. When EnableReelReplacing is set, SetWinTapes for
 * the configured reel replaces each tape entry with an icon picked at random from the replacement
 * list, then passes the result to the base.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
	public class Slot199RegularIconEnumerator : DefaultIconEnumerator
	{
		private readonly IReadOnlyList<int> _replaceIcons;
		private readonly int _replaceReelIndex;

		public bool EnableReelReplacing { get; set; }

		public Slot199RegularIconEnumerator(int reelCount, int lineCount, int replaceReelIndex,
											IReadOnlyList<int> replaceIcons) : base(reelCount, lineCount)
		{
			_replaceReelIndex = replaceReelIndex;
			_replaceIcons = replaceIcons;
		}

		public override void SetWinTapes(int reel, IEnumerable<int> tapes)
		{
			if (reel == _replaceReelIndex && EnableReelReplacing)
			{
				// The count of the original tapes is kept; because Select is lazy, the random
				// picks happen whenever the sequence is enumerated.
				tapes = tapes.Select(unused => _replaceIcons[RandomUtils.Next(_replaceIcons.Count)]);
			}

			base.SetWinTapes(reel, tapes);
		}
	}
}

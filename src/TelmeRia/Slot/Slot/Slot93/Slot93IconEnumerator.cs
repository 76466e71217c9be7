using TelmeRia.Core.Icons;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot93
{
    /// <summary>
    /// Long-icon enumerator that rewrites symbol 12 in spun reels to 3 before the base class sees
    /// them.
    /// </summary>
    internal class Slot93IconEnumerator : LongIconEnumerator
    {
        public Slot93IconEnumerator(int reelCount, int lineCount, List<IconDescr> longIcons)
            : base(reelCount, lineCount, longIcons)
        {
        }

		public override void SetSpinedReels(List<List<int>> spinedReels)
        {
			// The lists are changed in place, so the caller's spun reels also hold 3 afterwards.
			CorrectSpinnedReels(spinedReels);
            base.SetSpinedReels(spinedReels);
		}

        private void CorrectSpinnedReels(List<List<int>> spinedReels)
        {
            for (int i = 0; i < spinedReels.Count; i++)
			{
				for (int j = 0; j < spinedReels[i].Count; j++)
				{
					//немного костыльно, т.к. 12 символ приходит родительским классам
					//на проеме, а у нас этот символ вынесен в проем 3 аутсайдера
					if (spinedReels[i][j] == 12)
					{
						spinedReels[i][j] = 3;
					}
				}
			}
		}
    }
}

using System.Collections.Generic;

namespace TelmeRia.Core.Icons
{
	public class BaseWildEnumerator : IWildEnumerator
	{
		public int WildSize { get; set; }

		public BaseWildEnumerator(int wildSize)
		{
			WildSize = wildSize;
		}

		/// <summary>
		/// Only line 0 is moved: with size 3 and 1 wild it gives -2, placing the wild above the
		/// visible rows.
		/// </summary>
		public virtual int GetIconPosition(int lineIndex, int wildCount)
		{
			var emptyPositionCount = WildSize - wildCount;

			if (lineIndex == 0)
			{
				return lineIndex - emptyPositionCount;
			}

			return lineIndex;
		}

		/// <summary>
		/// Returns the icon unchanged; subclasses may use the reel and view to change it.
		/// </summary>
		public virtual int GetIconIndex(int icon, int reelIndex, List<List<int>> viewReels)
		{
			return icon;
		}
	}
}

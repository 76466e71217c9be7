/*
 * Orders icons so that those whose id is in the sticky list compare greater than any other. Two
 * sticky icons are compared with CompareTo, and two plain ones keep the base comparer's order.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System.Collections.Generic;
	using ReelsEngine.ReelsSceneObjects;

	internal class StickyIconsComparer : DefaultIconsComparer
	{
		protected readonly IList<int> _stickyIndexes;

		public StickyIconsComparer(IList<int> upperDrawOrderIcons, IList<int> stickyIndexes) : base(upperDrawOrderIcons)
		{
			_stickyIndexes = stickyIndexes;
		}

		public override int Compare(IconsInfo a, IconsInfo b)
		{
			var aSticky = _stickyIndexes.Contains(a.Id);
			var bSticky = _stickyIndexes.Contains(b.Id);

			if (aSticky && bSticky)
			{
				return CompareTo(a, b);
			}

			// Example: a sticky icon a against a plain icon b returns 1, so a sorts after b.
			if (aSticky)
			{
				return 1;
			}

			if (bSticky)
			{
				return -1;
			}

			return base.Compare(a, b);
		}
	}
}

namespace TelmeRia.Shared.Slot.Components.DrawOrder
{
	using System.Collections.Generic;

	using TelmeRia.Slot.SlotCommon;

	using ReelsEngine.ReelsSceneObjects;

	/// <summary>
	/// Comparer that sorts icons by their position in the upper draw order list
	/// </summary>
	internal class UpperOrderedIconsComparer : DefaultIconsComparer
	{
		/// <inheritdoc />
		public UpperOrderedIconsComparer(IList<int> upperDrawOrderIcons) : base(upperDrawOrderIcons)
		{}

		/// <inheritdoc />
		public override int Compare(IconsInfo a, IconsInfo b)
		{
			var aIndex = this._upperDrawOrderIcons.IndexOf(a.Id);
			var bIndex = this._upperDrawOrderIcons.IndexOf(b.Id);

			// Equal indexes include both icons being absent from the list (both -1), which falls
			// back to the base ordering.
			if (aIndex == bIndex)
			{
				return CompareTo(a, b);
			}

			// An icon not in the list gets -1 and sorts before every listed one, so listed icons
			// are drawn later; a later list position draws on top.
			if (aIndex <= bIndex)
			{
				return -1;
			}

			return 1;
		}
	}
}

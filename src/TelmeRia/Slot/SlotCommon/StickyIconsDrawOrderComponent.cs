/*
 * Replaces the default static icon comparer with a StickyIconsComparer built from the upper static
 * icons and the sticky ids given to the constructor.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System.Collections.Generic;
	using System.Linq;
	using TelmeRia.Slot.ReplaceWithCommonClasses;

	internal class StickyIconsDrawOrderComponent : DefaultIconsDrawOrderComponent
	{
		private readonly IList<int> _stickyIndexes;

		public StickyIconsDrawOrderComponent(IList<int> symbols, params int[] stickyIndexes) : base(symbols, null)
		{
			// The params array is copied to a list. Passing no ids gives an empty list, so every
			// comparison falls back to the base order.
			_stickyIndexes = stickyIndexes.ToList();
		}

		protected override void CreateStaticIconsComparer()
		{
			_gameEnvironment.IconRenderObject.IconDrawOrderComparer = new StickyIconsComparer(_upperStaticIcons, _stickyIndexes);
		}
	}
}

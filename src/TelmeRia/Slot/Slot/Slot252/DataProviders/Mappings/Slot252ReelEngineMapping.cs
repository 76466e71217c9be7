/*
 * Per-engine record holding the engine, its index, its sticky-holder scene node, the mapped
 * view-reel indexes and a function that extracts this engine's sub-view from full view reels. It
 * also holds three sticky-icon lists. The constructor creates each list empty, and each mapping
 * owns its own lists, which other code fills and clears through the exposed references.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings
{
	internal class Slot252ReelEngineMapping
	{
		public int EngineIndex { get; }
		public ReelEngine ReelEngine { get; }
		public Func<List<List<int>>, List<List<int>>> SubViewReelsGetter { get; }
		public AbstractNode StickyHolder { get; }
		public IList<int> ViewReelsMappedIndexes { get; }
		public List<Slot252StickedIcon> IconsToStick { get; }
		public List<Slot252StickedIcon> StickedIcons { get; }
		public List<Slot252StickedIcon> JustStickedIcons { get; }

		public Slot252ReelEngineMapping(int index, 
			ReelEngine reelEngine,
			Func<List<List<int>>, List<List<int>>> subViewReelsGetter,
			IList<int> viewReelsMappedIndexes,
			AbstractNode stickyHolder)
		{
			EngineIndex = index;
			ReelEngine = reelEngine;
			SubViewReelsGetter = subViewReelsGetter;
			ViewReelsMappedIndexes = viewReelsMappedIndexes;
			StickyHolder = stickyHolder;
			IconsToStick = new List<Slot252StickedIcon>();
			StickedIcons = new List<Slot252StickedIcon>();
			JustStickedIcons = new List<Slot252StickedIcon>();
		}
	}
}

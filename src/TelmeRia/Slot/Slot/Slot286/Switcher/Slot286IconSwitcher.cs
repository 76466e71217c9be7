/*
 * Refills a mode's reels with random low icons. Switch writes a random id from LowIcons into the
 * drawable index of each force-stopped entity in rows 0 through LineCount of every reel, and it
 * skips missing entities. For example, a 5-reel, 6-line engine gets 35 writes.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot286.Switcher
{
	public class Slot286IconSwitcher
	{
		private readonly IMultiReelEngine _reelEngines;

		private readonly Slot286SwitcherConfig _switcherConfig;

		public Slot286IconSwitcher(IMultiReelEngine reelEngines, Slot286SwitcherConfig switcherConfig)
		{
			_reelEngines = reelEngines;
			_switcherConfig = switcherConfig;
		}

		public void Switch(int mode)
		{
			ReelEngine reelEngine = _reelEngines.ReelEngines[mode];
			var index = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			for (int i = 0; i < reelEngine.ReelConfig.ReelCount; i++)
			{
				for (int j = 0; j < reelEngine.ReelConfig.LineCount + 1; j++)
				{
					int id = _switcherConfig.LowIcons.RandomElement();
					reelEngine.GetForceStopedEntity(i, j)?.Set(index, id);
				}
			}
		}
	}
}

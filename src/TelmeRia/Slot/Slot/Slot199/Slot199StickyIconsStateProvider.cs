using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// The re-spin sticky icons of the last response, split by ability: the update icons (colour, extra
	/// line and wheel, by the re-spins config) change the round; the others keep their default.
	/// </summary>
	internal class Slot199StickyIconsStateProvider : IStickyIconsStateProvider
	{
		private readonly int[] _updateIconIds;

		public IList<IconIndex> UpdateStickyIcons { get; private set; } = new List<IconIndex>();

		public IList<IconIndex> DefaultStickyIcons { get; private set; } = new List<IconIndex>();

		public IList<IconIndex> AllStickyIcons { get; private set; } = new List<IconIndex>();

		public Slot199StickyIconsStateProvider(Slot199Config config)
		{
			_updateIconIds = new[] { config.ReSpins.UpdateIconColorId, config.ReSpins.UpdateIconLineId, config.ReSpins.WheelIconId };
		}

		public void Update(IList<IconIndex> icons)
		{
			AllStickyIcons = icons.ToList();
			UpdateStickyIcons = icons.Where(i => _updateIconIds.Contains(i.DrawableIndex)).ToList();
			DefaultStickyIcons = icons.Where(i => !_updateIconIds.Contains(i.DrawableIndex)).ToList();
		}

		public void Reset()
		{
			Update(new List<IconIndex>());
		}
	}
}
